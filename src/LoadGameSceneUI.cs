/*
 * Runs the transition screen between the menu and the game scene. Show resets state and closes the
 * door tweens. showSlider starts the progress bar and begins either the menu load or cleanup
 * before the game scene. Update moves the bar using the larger of a timed fill and the real load
 * progress, and calls ActivateScene once the bar passes OpenPercent. openFlagF makes that call
 * happen only once and blocks later showCircle and showSlider calls. OnDisable hands off to the
 * game UI or restores the menu scene.
 */
using UnityEngine;

public class LoadGameSceneUI : MonoBehaviour
{
	private const string Name = "LoadGameScenePanel";
	public UnityEngine.UI.Text text;
	bool isEnterGame = false;
	public static LoadGameSceneUI instance;
	public SimpleTweenAni[] ForeDoorMoveAnis;
	public SimpleTweenAni[] BackDoorMoveAnis;
	public GameObject ProgressObj;
	public UnityEngine.UI.Slider ProgressSlider;
	public SimpleTweenAni[] CircleAnis;
	/// <summary>
	/// initPage clamps this value to 0.9 each time the panel is shown.
	/// </summary>
	[HowinInspectorLabel("开门百分比(<0.9f)")]
	public float OpenPercent = 0.8f;

	private float uptime;
	private float targetProgress;
	private float progress;

	private bool openFlagF = false;
	private bool openFlagB = false;

	private float downStart = 0.26f;
	private float downEnd = 0.36f;

	private float upStart = 0.64f;
	private float upEnd = 0.74f;

	private float moveWidth = 720;
	private float moveHeight = 70;
	private float downSlope = -0.96f;
	private float upSlope = 0.96f;
    private int toPos = 0;

	void Awake()
	{
		instance = this;
	}
	public static void Show(bool _isEnterGame,int _toPos=0)
	{
		// The panel is shown before instance is used, so its Awake must have run to set instance.
		UIManager.instance.ShowPanel(Name, 0);
		instance.isEnterGame = _isEnterGame;
		instance.toPos = _toPos;

		if (_isEnterGame)
		{
			int lvl = GameDataManager.getVali(G_DataType.UINowModelLevel, false);
			int charge = (int)PaymentManager.instance.getChargeCount();
			HowinLog.Log("Rider_ID___" + GameDataManager.getVali(G_DataType.RiderID, false));
			AldeniaManager.instance.logSender.SendTmpLog(lvl, charge, -1, null);
			//HideScene 
			if(UIDemo1SceneMgr.instance.gameObject.activeSelf)
				UIDemo1SceneMgr.instance.SetVisible(false);
		}
        instance.initPage();
		instance.initDoorAnis();
	}
	
	public static void Hide()
	{
		UIManager.instance.HidePanel(Name, true);
	}
	
	private void initPage()
	{
		isShowing = false;
		ProgressObj.gameObject.SetActive(false);
		foreach (SimpleTweenAni ani in CircleAnis)
		{
			ani.transform.localScale = ani.from;
		}
		if (OpenPercent > 0.9f) OpenPercent = 0.9f;
	}

	public void showCircle()
	{
		if (openFlagF) return;
		foreach (SimpleTweenAni ani in CircleAnis)
		{
			ani.PlayForward();
		}
	}

	public void showSlider()
	{
		if (openFlagF) return;
		// The bar is reset to zero before isShowing lets Update drive it.
		SetProgress(0);
		progress = targetProgress = 0;
		isShowing = true;
		ProgressObj.SetActive(true);
		if (!isEnterGame)
		{
			LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
		}
		else
		{
			// Before entering the game, the other panels are hidden and unused assets and memory
			// are freed.
			ClearPanels();
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}

	public void ClearPanels()
	{
		Transform uiRoot = UIManager.instance.UIRoot;
		for (int i = 0; i < uiRoot.childCount; i++)
		{
			// This panel is skipped under both its plain and cloned name. Any other child whose
			// name contains "(" is hidden by the text before it, e.g. "MainPanel(Clone)" hides
			// "MainPanel". Names without "(" are left alone.
			if (uiRoot.GetChild(i).name != Name && (uiRoot.GetChild(i).name != "LoadGameScenePanel(Clone)"))
			{
				string panelName = uiRoot.GetChild(i).name;
				if (uiRoot.GetChild(i).name.Contains("("))
				{
					panelName = panelName.Substring(0, panelName.IndexOf("("));
					UIManager.instance.HidePanel(panelName, true);
				}
			}
		}
	}

	
	private void OnMenuLoaded()
	{
        // toPos 0 opens MainPanel; any other value opens the random role panel.
        if(toPos==0){
            HowinLog.Log("PauseUI  :  OnMenuLoaded");
	        UIManager.instance.ShowPanel("MainPanel", 0);
       
        }else{
            HowinLog.Log("GameResultUI : OnMenuLoaded");
            LTUIInterface.instance.ShowRandomRolePanel(true);
        }
	}

	public void hidePanel()
	{
		// Hiding is allowed only once openFlagB is set.
		if (openFlagB)
		{
			Hide();
		}
	}

	void Start()
	{
		uptime = 0;
	}

	bool isShowing = false;

	void Update()
	{
		if (!isShowing) return;
		// The target is the larger of the timed fill and the real progress, clamped to 0..1. The
		// timed fill grows 0.1 per second only when entering the game and below OpenPercent, so
		// with 0.8 the bar reaches it after about 8 seconds even if loading reports less.
		targetProgress = Mathf.Clamp01(Mathf.Max(uptime, LTUIInterface.instance.GetLevelLoadProgress()));

		if (uptime < OpenPercent && isEnterGame)
		{
			uptime += Time.deltaTime*0.1f;
		}
		// The scene is activated once, the first frame progress passes OpenPercent. This happens
		// only when entering the game. On the way to the menu the bar just follows
		// GetLevelLoadProgress.
		if (targetProgress > OpenPercent && !openFlagF && isEnterGame)
		{
			openFlagF = true;
			LTUIInterface.instance.ActivateScene();
		}
		progress = targetProgress;
		SetProgress(progress);
	}

	private void OnDisable()
	{
		// The slider is set full before handing off, then either the game UI is shown or the menu
		// scene is made visible again.
		ProgressSlider.value = 1;
		if (isEnterGame)
		{
			GameRunUI.Show();
		}else{
			if(!UIDemo1SceneMgr.instance.gameObject.activeSelf)
				UIDemo1SceneMgr.instance.SetVisible(true);
		}
		 
	}

	public void SetProgress(float p)
	{
		ProgressSlider.value = p;
		// The percentage is truncated, so 0.999 shows 99%.
		text.text = ((int)(p * 100)) + "%";
	}

	void initDoorAnis()
	{
		// Both door flags are reset each time the panel is shown.
		LoadGameSceneUI.instance.openFlagF = false;
		LoadGameSceneUI.instance.openFlagB = false;
		foreach (SimpleTweenAni item in ForeDoorMoveAnis)
		{
			item.transform.localPosition = item.from;
		}
		// When entering the game the back doors start at their end position and are not animated.
		// Otherwise they start at their start position and play forward with the fore doors.
		foreach (SimpleTweenAni item in BackDoorMoveAnis)
		{
			if (isEnterGame)
			{
				item.transform.localPosition = item.to;
			}
			else
			{
				item.transform.localPosition = item.from;
			}
		}

		playDoorAni(true, false);
		if (!isEnterGame)
		{
			playDoorAni(false, false);
		}
	}

	public void playDoorAni(bool isForeDoor, bool openDoor)
	{

		// Opening plays the tweens in reverse and closing plays them forward.
		if (openDoor)
		{
			if (isForeDoor)
			{
				foreach (SimpleTweenAni item in ForeDoorMoveAnis)
				{
					item.PlayReverse();
				}
			}
			else
			{
				foreach (SimpleTweenAni item in BackDoorMoveAnis)
				{
					item.PlayReverse();
				}
				
			}
		}
		else
		{
			if (isForeDoor)
			{
				foreach (SimpleTweenAni item in ForeDoorMoveAnis)
				{
					item.PlayForward();
				}
				
			}
			else
			{
				foreach (SimpleTweenAni item in BackDoorMoveAnis)
				{
					item.PlayForward();
				}
				
			}
		}
	}
}
