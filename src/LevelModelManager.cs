/*
 * Tracks the current level's goal and progress, and ends the level with a result sequence.
 * Initialize reads the level type, target ids, target count, star threshold and time limit from
 * ModelLevelManager. While the game is running, Update reads GameDataManager counters or
 * DynamicData.RunTime into showNum and curNum. OnLevelEnd or OnLevelComplete then starts a
 * coroutine that freezes gameplay, drops an airborne player to the ground, plays the result
 * animation and music, and finally reports showNum to ModelLevelManager.GameFinish.
 * Master.GameState is shared throughout and gates the per-frame polling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LevelModelManager : MonoBehaviour
{
	/// <summary>
	/// Selects which counter GetShowNum reads and which rule IsComplete applies.
	/// </summary>
	public LevelType type;
	public int levelID=0;
	int targetID = 0;
	/// <summary>
	/// For KillSpecialEnemy this holds the kill count; for every other type it mirrors showNum.
	/// OnLevelEnd and IsFailed judge the result from it.
	/// </summary>
	float curNum = 0;
	/// <summary>
	/// Refreshed each running frame, and it is the value passed to GameDead and GameFinish.
	/// </summary>
	public float showNum = 0;
	public float targetNum = 0;
	/// <summary>
	/// Taken from the first star condition; it is the pass mark in OnLevelEnd and the required
	/// pickup count for KillSpecialEnemy.
	/// </summary>
	public float minStartNum =0;
	float timeLimit = 0;
	public bool isComplete = false;
	NPCManager npcManager;
	LevelInfo levelInfo;
	public int sceneMapCount = 0;
	public bool showFinishCGAnim;
	private static LevelModelManager instance;
	/// <summary>
	/// Looked up lazily with FindObjectOfType on first access; if none exists, null is returned and
	/// the search repeats on the next access.
	/// </summary>
	public static LevelModelManager Instance
	{
		get {
			if (instance == null)
				instance = GameObject.FindObjectOfType<LevelModelManager>();
			return instance;
		}
	}

	#region 模式一 任务模式 配置在表格里的信息
	[HideInInspector]
	public Vector3 lastDieMonsterPos;

	public GameObject bigRewardBox;

	private ModelLevelMessage curlevelData;

	private int collectedNum=0;
	/// <summary>
	/// Only the keys are consulted; a key of -1 makes CompareTarget accept any id.
	/// </summary>
	private Dictionary<int,bool> targetIDDic;


	/// <summary>
	/// Must run before play starts. A repeated id in the target array makes Dictionary.Add throw.
	/// Without a ModelLevelManager, only targetNum is set (to 1) and the previous type is kept.
	/// </summary>
	public void Initialize()
	{
		if (ModelLevelManager.instance != null)
		{
			ModelLevelMessage curMessage = ModelLevelManager.instance.getModelLevelMessage ();
			curlevelData = curMessage;
			type = (LevelType)curMessage.levelType;
			int[] targetIDarry = curMessage.GetTargetIdArry ();
			targetIDDic = new Dictionary<int, bool> ();
			for(int i=0;i<targetIDarry.Length;i++)
			{
				targetIDDic.Add (targetIDarry [i], true);
			}

			targetNum = curMessage.getFinishGameNumber ();
			minStartNum = curMessage.getStarCondition () [0];
			timeLimit = curMessage.getLimitTime ();
			isComplete = false;
			this.levelID = curMessage.levelID;
			DortanorLog.Log ("LevelModelManager Initialize:" + type + "  num:" + targetNum + "  minStartNum:" + minStartNum + "  timeLimit:" + timeLimit + "   levelID:" + levelID);
			InitLevelType();
		}else{
			targetNum = 1;
			InitLevelType();
		}
		// Reset here so every new level starts with the finish animation on and progress polling
		// enabled.
		showFinishCGAnim = true;
		isWaitBigRewardState = false;
	}

	/// <summary>
	/// 用于新手引导第二关后的游戏开始
	/// </summary>
	public void StartLevelAfterTutorial()
	{
		GameDataManager.setVal(G_DataType.PICKUP_ITEM_NUM,0);
		DynamicData.UsePropTime = 0f;
		DynamicData.RunDistance = 0f;
		DynamicData.RunTime = 0f;
		Instance.InitLevelModelUI();
		// DontRequireReceiver keeps the call from logging an error if the panel has no
		// showLevelTargetAni method.
		UIManager.instance.GetPanel("GameRunPanel").SendMessage("showLevelTargetAni", null,SendMessageOptions.DontRequireReceiver);
	}

	public void GotoSucessResult()
	{
		// Clears the wait flag and the big-box counter before completing, so Update and GetShowNum
		// do not carry stale values.
		isWaitBigRewardState = false;
		GameDataManager.setVal (G_DataType.BIGBOX_NUM, 0);
		OnLevelComplete ();
	}

	/// <summary>
	/// While true, Update stops refreshing showNum and curNum, freezing progress at its last value.
	/// </summary>
	bool isWaitBigRewardState = false;
	void Update()
	{
		if(Master.GameState==GameState.Running)
		{
			if (!isComplete)
			{
				if (isWaitBigRewardState)
					return;
				showNum = GetShowNum();
				if(type==LevelType.KillSpecialEnemy)
				{
					curNum=GameDataManager.getVali(G_DataType.KILL_NUM);;
				}
				else{
					curNum = showNum;
				}
			}
			else
			{

			}
		}
	}
	/// <summary>
	/// Maps the level type to its progress source; for example, HoldTime returns seconds run, while
	/// KillBoss returns the big-box count.
	/// </summary>
	public float GetShowNum()
	{
		switch (type)
		{
		case LevelType.GetPickup:
			return GameDataManager.getVali(G_DataType.PICKUP_ITEM_NUM);;
		case LevelType.KillEnemy:
		case LevelType.Protect:
			return GameDataManager.getVali(G_DataType.KILL_NUM);;
		case LevelType.KillBoss:
			return GameDataManager.getVali(G_DataType.BIGBOX_NUM);
		case LevelType.KillSpecialEnemy:
			return GameDataManager.getVali(G_DataType.KILL_NUM);;
		case LevelType.HoldTime:
			return DynamicData.RunTime;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Also caches collectedNum, which IsFailed reads, so this must run before IsFailed. Example
	/// for KillSpecialEnemy with target 10 and minStartNum 3: 10 kills with 2 pickups returns
	/// false. HoldTime compares against timeLimit, not targetNum.
	/// </summary>
	bool IsComplete(float num)
	{
		switch (type)
		{
		case LevelType.KillSpecialEnemy:
			collectedNum = GameDataManager.getVali(G_DataType.PICKUP_ITEM_NUM);
			if (num >= targetNum && collectedNum>= minStartNum)
			{
				return true;
			}
			return false;
		case LevelType.HoldTime:
			if (num >= timeLimit)
			{
				return true;
			}
			return false;
		default:
			if (num >= targetNum)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	public void SetTargetNum(int num)
	{
		if (type == LevelType.KillBoss)
		{
			targetNum = 1;
		}
		else
			targetNum = num;
	}

	/// <summary>
	/// The monster generator total always grows, but the level target only grows for types other
	/// than KillBoss and HoldTime.
	/// </summary>
	public void AddTargetNum(int num)
	{
		PlayerControl.Instance.attackCtrl.monsterGenManager.AddMonsterTotalNum (num);
		if (type != LevelType.KillBoss && type != LevelType.HoldTime)
			targetNum += num;
	}

	public void ReduceTargetNum(int num)
	{
		if (type != LevelType.KillBoss && type != LevelType.HoldTime)
			targetNum -= num;
	}
	

	/// <summary>
	/// Failure only applies to KillSpecialEnemy: the kill target is met but pickups are short, for
	/// example 10 of 10 kills with 2 of 3 pickups.
	/// </summary>
	bool IsFailed()
	{
		if (type == LevelType.KillSpecialEnemy)
		{
			if (curNum >= targetNum && collectedNum < minStartNum)
			{
				return true;
			}
		}
		return false;
	}


	void InitLevelType()
	{
	}

	public void InitLevelModelUI()
	{

	}
	public void OnPlayerDie()
	{
		//通知关卡管理器玩家死亡
		ModelLevelManager.instance.GameDead( showNum );
	}

	/// <summary>
	/// Returns false before Initialize because the dictionary is still null. On a match, num is
	/// added to the pickup counter, which drives GetPickup progress and the KillSpecialEnemy pickup
	/// check.
	/// </summary>
	public bool CompareTarget(LevelType levelType,int id,int num = 1)
	{

		if (targetIDDic != null&&type == levelType && ( targetIDDic.ContainsKey(id) ||  targetIDDic.ContainsKey(-1))  )
		{
		
			GameDataManager.addVal(G_DataType.PICKUP_ITEM_NUM,num);  // 入库
			return true;
		}
		return false;
	}

	public bool CompareTarget(LevelType levelType)
	{
		return type == levelType;
	}

	public void OnLevelComplete()
	{
		// Set first so Update stops polling during the result sequence.
		isComplete=true;
		if( showFinishCGAnim )
		{
			// Started by name, so the string must match the coroutine method exactly.
			StartCoroutine("ShowGameFinishDelay");
		}
		else
		{
			Master.GameState = GameState.Pause;
			//通知关卡管理器本关完成
			ModelLevelManager.instance.GameFinish(showNum);

		}
	}

	/// <summary>
	/// Sets LevelComplete and then Pause, so Update stops polling. GameFinish is reached after 1 +
	/// 2 + 2.2 = 5.2 seconds of scaled time.
	/// </summary>
	IEnumerator ShowGameFinishDelay()
	{
		Master.GameState = GameState.LevelComplete;
		PlayerControl.Instance.character.isInvicinble = true;
		if (UIManager.instance != null)
			UIManager.instance.HidePanel("GameRunPanel",false);
		
		yield return new WaitForSeconds(1.0f);
		// An airborne player is dropped for the pose: on a spline by the spline height, otherwise
		// onto a raycast hit up to 100 units below. If the raycast misses, the position is left
		// unchanged.
		if(PlayerControl.Instance.character.isJump)
		{
			switch (Master.gameMode)
			{
			case GameMode.SplineRun:
				PlayerControl.Instance.trans.position -= PlayerControl.Instance.trans.up * PlayerControl.Instance.splineRun.height;
				break;
			case GameMode.NormalRun:
				RaycastHit hit;
				
				// The mask ORs the Ground and Default layer bits, so only those layers can stop
				// the ray.
				if (Physics.Raycast(PlayerControl.Instance.trans.position, -PlayerControl.Instance.trans.up, out hit, 100, (1 << LayerMask.NameToLayer("Ground")) | (1 << LayerMask.NameToLayer("Default"))))
				{
					PlayerControl.Instance.trans.position = hit.point;
				}
				
				break;
            }
		}
		CameraFollow.Instance.OnMissionComplete();
		Master.GameState = GameState.Pause;

		if (MusicManager.instance != null)
			MusicManager.instance.PlayGameResult(GameDataManager.getCurrentRoleId(),true);
        if (PlayerControl.Instance != null)
        {
            GameEventDispatcher.dispatcherEvent(PlayerControl.Instance, new AnimatorEvent(AnimatorEventType.Mission_Success, 1));
            PlayerControl.Instance.playerModelCtrl.UnloadWeapon();
        }

        yield return new WaitForSeconds(2.0f);
        yield return new WaitForSeconds(2.2f);
        //通知关卡管理器本关完成
        ModelLevelManager.instance.GameFinish(showNum);
		
	}

	/// <summary>
	/// Mirrors the success sequence without the initial one-second wait. It plays Mission_Failed,
	/// and still reports through GameFinish after 2 seconds.
	/// </summary>
	IEnumerator ShowGameFailedDelay()
	{		
		PlayerControl.Instance.character.isInvicinble = true;
		Master.GameState = GameState.LevelComplete;		
		
		if(PlayerControl.Instance.character.isJump)
		{
			switch (Master.gameMode)
			{
			case GameMode.SplineRun:
				PlayerControl.Instance.trans.position -= PlayerControl.Instance.trans.up * PlayerControl.Instance.splineRun.height;
				break;
			case GameMode.NormalRun:
				RaycastHit hit;
				
				if (Physics.Raycast(PlayerControl.Instance.trans.position, -PlayerControl.Instance.trans.up, out hit, 100, (1 << LayerMask.NameToLayer("Ground")) | (1 << LayerMask.NameToLayer("Default"))))
				{
					PlayerControl.Instance.trans.position = hit.point;
				}
				
				break;
            }
		}
		CameraFollow.Instance.OnMissionComplete();
		Master.GameState = GameState.Pause;		
		
		// The integer Range excludes its upper bound, so the failure variant is 1 or 2.
		GameEventDispatcher.dispatcherEvent(PlayerControl.Instance, new AnimatorEvent(AnimatorEventType.Mission_Failed, UnityEngine.Random.Range(1, 3)));
		PlayerControl.Instance.playerModelCtrl.UnloadWeapon();
		
		if (MusicManager.instance != null) MusicManager.instance.PlayGameResult(GameDataManager.getCurrentRoleId(),false);
		yield return new WaitForSeconds(2.0f);
		//通知关卡管理器本关失败
		ModelLevelManager.instance.GameFinish(showNum);
		
	}

	/// <summary>
	/// Succeeds when curNum reaches minStartNum; for example, with minStartNum 5 and curNum 4 the
	/// failure coroutine runs. The flag only affects the success path.
	/// </summary>
	public void OnLevelEnd( bool DontShowFinishCG = false )
	{
		showFinishCGAnim = !DontShowFinishCG;
		if(curNum >= minStartNum)
		{
			OnLevelComplete();
		}
		else
		{
			StartCoroutine("ShowGameFailedDelay");
		}
	}
	public void DoLevelComplete()
	{
			GameDataManager.setVal(G_DataType.BIGBOX_NUM, 0);
			OnLevelComplete();
	}

	/// <summary>
	/// Example: for non-KillSpecialEnemy levels, an HP fraction of 0.75 gives 75.
	/// </summary>
	public float GetGameFinishValue(float num)
	{
		if (type == LevelType.KillSpecialEnemy)
		{
			return num;
		}
		else{
			return PlayerControl.Instance.GetHPPercent() * 100;
		}		
	}
    /// <summary>
    /// Needs curlevelData from Initialize; any nonzero ShootMode counts as on.
    /// </summary>
    public bool GetStartShootMode()
    { 
        if (curlevelData.ShootMode == 0)
            return false;
        else
            return true;
    }
    #endregion
}
