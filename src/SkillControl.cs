/*
 * Applies the player's timed powers (magnet, flight, shield, ride, speed-up, growth and obstacle
 * clearing) in response to two dispatched game events, and ends each one when its timer runs out.
 * A pet skill event enters through OnCharacterUsePetSkill, which fires an animator event and
 * usually pauses the game through startSkillShow. Animation callbacks later reach
 * onSkillStartAniOver and onSkillShowOver, which set the state back to Running and apply the
 * effect from the stored gameEvent. Pickup events apply at once through OnCharacterGetProp. Each
 * timed effect sets a flag on Character and resets an elapsed counter, and Update ends the effect
 * through endSkill once that counter passes its duration.
 */
using System.Timers;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Chronos;
using LY;
using LY.UI;
using Pet;

/// <summary>
/// Needs Character and CharacterControl on the same object and a ShipsControl among its children;
/// Awake fetches these and publishes the component through the static instance.
/// </summary>
public class SkillControl : MonoBehaviour
{
		
		
		/// <summary>
		/// Multiplies this object's localScale to give the GrowUp target scale; with a localScale
		/// of (1,1,1) and a factor of 2, the model grows to (2,2,2).
		/// </summary>
		public float scaleSize = 2f;
		
		/// <summary>
		/// The last pet skill event that passed the canUseSkill check. The animation callbacks read
		/// it later, so it must be set before they run.
		/// </summary>
		private UsePetSkillEvent gameEvent = null;
		
		private Character character;

		private CharacterControl characterCtrl;
		
		private Transform trans;
		
		private bool isSkilling = false;
		
		/// <summary>
		/// ModelScaler uses this curve both for growing and for shrinking back in EndGrowUp.
		/// </summary>
		public AnimationCurve growAnim;

		/// <summary>
		/// Seconds elapsed since StartRideDriver. Update compares it with rideDuration.
		/// </summary>
		public float rideTime = 0f;

		public float rideDuration = 10f;

		public ShipsControl playerContainer;

		public GameObject ShieldPrefab;
		public GameObject CleanObstaclePrefab;
		public GameObject MagicEffectPrefab;
		public GameObject MagnetEffectPrefab;
		public GameObject BoomEffectPrefab;

		public GameObject SpeedUpEffectPrefab;
		
		private GameObject magicEffectObj = null;

		/// <summary>
		/// Holds the magnet effect or the speed-up effect, whichever started last. Starting one
		/// destroys the other's effect, and so does endSkill for any skill.
		/// </summary>
		private GameObject magnetEffectObj = null;
		
		///技能发射者
		public SkillLauncher skillLauncher = SkillLauncher.NONE;  
		
		private GameObject shieldParticle;
		
		void Awake ()
		{
				trans = transform;
				character = GetComponent<Character> ();
				characterCtrl = GetComponent<CharacterControl>();
				playerContainer = GetComponentInChildren<ShipsControl> ();
				instance = this;
		}
		
		/// <summary>
		/// Listeners are added in Start and removed in OnDestroy, so the dispatcher does not call
		/// back into a destroyed component.
		/// </summary>
		void Start ()
		{
				GameEventDispatcher.addListener(GameEventType.CHARACTER_GET_PROP_EVT,OnCharacterGetProp);
				GameEventDispatcher.addListener(GameEventType.USE_PET_SKILL_EVT,OnCharacterUsePetSkill);
		}

		void OnDestroy()
		{
				GameEventDispatcher.removeListener(GameEventType.CHARACTER_GET_PROP_EVT,OnCharacterGetProp);
				GameEventDispatcher.removeListener(GameEventType.USE_PET_SKILL_EVT,OnCharacterUsePetSkill);
		}

		/// <summary>
		/// Removes only the visual objects. The Character flags and timers stay as they are.
		/// </summary>
		void DestroyAllParticle()
		{
				if(magicEffectObj!=null)Destroy(magicEffectObj);
				if(magnetEffectObj!=null)Destroy(magnetEffectObj);
				if(shieldParticle!=null)Destroy(shieldParticle);
		}
		
		//由动画调用
		public void CreateSkillCG ()
		{
				SkillManager.Instance.CreateSkillCG();
		}

		public GameObject skillShowCamera;

		public GameObject skillShowMaskCamera;
		
		public static SkillControl instance;

		///暂停游戏开始播放动画 
		public void startSkillShow ()
		{
				// Update returns early unless the state is Running, so active effects stop
				// counting down while the show plays.
				Master.GameState = GameState.Pause;
				DestroyAllParticle();
		}
		

		public void onSkillStartAniStart () {
				

				
		}
		

		public void onSkillStartAniOver () {
				
				HowinLog.Log("onSkillStartAniOver");
						
				// Stopping by name first makes a repeated call restart the sequence instead of
				// running two copies. The string form of StartCoroutine is what allows
				// StopCoroutine by name.
				StopCoroutine("doSkillStartAniOverI");
				StartCoroutine("doSkillStartAniOverI");
				
		}


		/// <summary>
		/// For GrowUp, the magic effect sits at the container's origin for 1.5 s, then the model is
		/// scaled, then the effect is removed 1.1 s later, about 2.6 s in all. Every skill type
		/// then ends in onSkillShowOver.
		/// </summary>
		IEnumerator doSkillStartAniOverI () {
				
				if(gameEvent.skillType == SkillType.GrowUp) {
						if(magicEffectObj!=null)Destroy(magicEffectObj);
						
						magicEffectObj = Instantiate(MagicEffectPrefab,Vector3.zero,Quaternion.identity); 
						if(playerContainer.petModelCtrl!= null)
						magicEffectObj.transform.parent = playerContainer.transform;
						else
						magicEffectObj.transform.parent = playerContainer.transform;
						
						magicEffectObj.transform.localEulerAngles = Vector3.zero;
						magicEffectObj.transform.localPosition = Vector3.zero;
						yield return new WaitForSeconds(1.5f);
						ModelScaler.instance.ScaleMode(playerContainer.PlayerContainer.gameObject, trans.localScale*scaleSize, growAnim);
						yield return new WaitForSeconds(1.1f);
						if(magicEffectObj!=null)Destroy(magicEffectObj);
				}else if(gameEvent.skillType == SkillType.CLEANOBSTACLE){
				}
				onSkillShowOver();
				
				yield break;
				
		}

		///技能图片动画结束  继续游戏
		public void onSkillShowOver ()
		{
				
				HowinLog.Log("onSkillShowOver");
				
				Master.GameState = GameState.Running;
				switch (gameEvent.skillType) {
				case SkillType.FLY_BY_PET:
						StartFly (gameEvent.duration,1);
						break;
				case SkillType.MAGNET:
						UseMagnet (gameEvent.duration,SkillLauncher.PET);
						break;
				case SkillType.CLEANOBSTACLE:
						CleanObstacle ();
						break;
				case SkillType.RIDE_DRIVER:
						StartRideDriver(gameEvent.duration);
						break;
				case SkillType.SHIELD:
						
						EquipShield (gameEvent.duration);
						break;
				case SkillType.SPEEDUP:
						SpeedUp (gameEvent.duration);
						break;
				case SkillType.OBSTACLE_TO_GOLD:
						ObstacleToGold();
						break;
				case SkillType.PET_SHEXIAN2:
						CleanObstacle();
						break;

				default:
						return;
				}
		}

		/// <summary>
		/// Invincibility lasts 1.5 s longer than the boost; a duration of 5 gives 6.5 s.
		/// </summary>
		public void SpeedUp (float duration)
		{
				character.isSpeedUp = true;
				speedUpTime = 0;
				SpeedUpDuration = duration;
				characterCtrl.characterState.StartAcc(duration,null,true);
				character.healthy.SetInvincible(duration + 1.5f);
				
				if(magnetEffectObj!=null)Destroy(magnetEffectObj);
				
				magnetEffectObj = Instantiate(SpeedUpEffectPrefab,Vector3.zero,Quaternion.identity); 
				// Without a pet model the effect stays unparented, so (-0.4, 0, 1) below is a
				// world position.
				if(playerContainer.petModelCtrl!= null)
				magnetEffectObj.transform.parent = playerContainer.petModelCtrl.transform;

				magnetEffectObj.transform.localPosition = new Vector3(-0.4f,0,1);
				
				magnetEffectObj.transform.localEulerAngles = Vector3.zero;
		}

		public void EndSpeedUp()
		{
				character.isSpeedUp = false;
		}

		public void OnCharacterGetProp(object obj,GameEvent gameEvent)
		{
				CharacterGetPropEvent evt = gameEvent as CharacterGetPropEvent;
				// A duration of 0 is replaced with 10 s, and the value is written back into the
				// event object.
				if(evt.duration == 0)
				{
						evt.duration = 10f;
				}
				HowinLog.Log("OnCharacterGetProp:"+evt.propType);

				switch(evt.propType)
				{
				case PropSpawnType.Magnet:
						UseMagnet(evt.duration);
						break;
				case PropSpawnType.Flyer:
						StartFly(evt.duration,2);
						break;
				case PropSpawnType.PetItem:
						// For pet items the duration field carries the pet number; 3.0 is floored
						// and reduced by one to give pet id 2.
						onGotPetProp(Mathf.FloorToInt(evt.duration)-1 ); //pet id
						break;
				case PropSpawnType.SkillItem:
						GameEventDispatcher.dispatcherEvent(this,new PickUpPropEvent(4));
						break;
				}
		}

		/// <summary>
		/// The id is saved and announced before it is set on the container, and CreatePet then
		/// builds the pet from that id.
		/// </summary>
		private void onGotPetProp(int petId)
		{
				HowinLog.Log("onGotPetProp:"+petId);
				GameDataManager.setVal(G_DataType.PET_ID,petId);
				GameEventDispatcher.dispatcherEvent(this,new PickUpPetEvent(petId));
				playerContainer.petId = petId;
				playerContainer.CreatePet();
		}

		/// <summary>
		/// Up*100 marks "not captured yet". The pet container's first local position is recorded
		/// once, on the first flight, and restored from then on.
		/// </summary>
		private Vector3 petOriginalPos = Vector3.up * 100;

		private GameObject flyerItem = null;
		
		private int flyType = 0;
		
		public float flySpeedMultiplier = 2.0f;

		public float flySpeed = 60f;

		public float flyHeight = 10f;

		public float flyDuration = 10f;
		private float flyTime = 10f;

		public float magnetTime = 0;
		public float magnetDuration = 10;

		public float shieldTime = 0;

		public float shieldDuration = 10;

		private float speedUpTime = 0f;

		private float SpeedUpDuration = 10f;

		/// <summary>
		/// Events are dropped while SkillManager disallows skills, and gameEvent is overwritten
		/// only after that check. Each skill sends Use_Skill with its own number. An unknown type
		/// returns without pausing.
		/// </summary>
		public void OnCharacterUsePetSkill (object obj,GameEvent _gameEvent)
		{			
				HowinLog.Log("OnCharacterUsePetSkill");

				if (!SkillManager.Instance.canUseSkill) {
						return;
				}
				gameEvent = _gameEvent as UsePetSkillEvent;
				bool showCG = true;
				switch (gameEvent.skillType) {
				case SkillType.FLY_BY_PET:
						GameEventDispatcher.dispatcherEvent(characterCtrl, new AnimatorEvent(AnimatorEventType.Use_Skill,4));
						break;
				case SkillType.MAGNET:
						GameEventDispatcher.dispatcherEvent(characterCtrl, new AnimatorEvent(AnimatorEventType.Use_Skill,2));
						break;
				case SkillType.CLEANOBSTACLE:
						showCG = false;
						// Clearing obstacles starts the CG directly and skips the pause.
						CreateSkillCG();
						break;
				case SkillType.RIDE_DRIVER:
						// Riding starts at once and returns before startSkillShow, so no show or
						// pause happens.
						StartRideDriver(gameEvent.duration);
						GameEventDispatcher.dispatcherEvent(characterCtrl, new AnimatorEvent(AnimatorEventType.Use_Skill,9));
						return;
				case SkillType.SHIELD:
						GameEventDispatcher.dispatcherEvent(characterCtrl, new AnimatorEvent(AnimatorEventType.Use_Skill,6));
						break;
				case SkillType.SPEEDUP:
						GameEventDispatcher.dispatcherEvent(characterCtrl, new AnimatorEvent(AnimatorEventType.Use_Skill,3));
						break;
				case SkillType.OBSTACLE_TO_GOLD: 
						GameEventDispatcher.dispatcherEvent(characterCtrl, new AnimatorEvent(AnimatorEventType.Use_Skill,7));
						break;
				case SkillType.RIDE_AIRSHIP: 
						playerContainer.StartRideAirShip();
						showCG = false;
						break;
				default:
						return;
				}
				if (showCG) {
						startSkillShow ();
				}
				
		}

		/// <summary>
		/// A second call while already riding restarts the timer with the new duration and calls
		/// startRide again.
		/// </summary>
		public void StartRideDriver(float duration)
		{
				HowinLog.Log("SkillControl StartRideDriver!");
				character.isRide = true;
				rideTime = 0;
				rideDuration = duration;
				
				PlayerControl.Instance.HideShadow();

				playerContainer.startRide();
		}

		public void EndRideDriver()
		{
				HowinLog.Log("EndRideDriver");
				// The guard makes repeated calls from Update or endSkill harmless after the first.
				if(character.isRide)
				{
						character.isRide = false;
						
						PlayerControl.Instance.ShowShadow();
						
						playerContainer.endRide();
				}
		}

		/// <summary>
		/// Pickups use the PLAYER default and get no visual effect. A repeated magnet restarts the
		/// timer rather than adding to it.
		/// </summary>
		public void UseMagnet (float duration,SkillLauncher _skillLauncher = SkillLauncher.PLAYER)
		{
				skillLauncher = _skillLauncher;
				if(skillLauncher == SkillLauncher.PET)
				{
				if(magnetEffectObj!=null)Destroy(magnetEffectObj);
				
				magnetEffectObj = Instantiate(MagnetEffectPrefab,Vector3.zero,Quaternion.identity); 
				if(playerContainer.petModelCtrl!= null)
				magnetEffectObj.transform.parent = playerContainer.PetContainer.transform;
				magnetEffectObj.transform.localPosition = new Vector3(0.6439494f,0.1308687f,0.09444891f);
						
				magnetEffectObj.transform.localEulerAngles = new Vector3(-90,0,0);
				}
				magnetDuration = duration;         
				magnetTime = 0;
				character.isMagnet = true;
		}
		
		public void EquipShield (float duration)
		{ 
				shieldDuration = duration;         
				shieldTime = 0;
				
				character.isShield = true;
				
				// Any previous shield particle is replaced. The new one becomes a child of this
				// transform, 0.83 units up.
				if(shieldParticle)Destroy(shieldParticle);
				
				shieldParticle = Instantiate (ShieldPrefab);

				shieldParticle.transform.parent = trans;
				shieldParticle.transform.localPosition = new Vector3 (0f, 0.83f, 0f);
				shieldParticle.transform.localRotation = Quaternion.identity;
				shieldParticle.SetActiveRecursively (true);
				
		}

		public void DestroyShield ()
		{ 
				character.isShield = false;
				if(shieldParticle)Destroy(shieldParticle);
		}

		public void CleanObstacle () { 
				
				GameObject cleanObstacle = Instantiate (CleanObstaclePrefab);
				cleanObstacle.transform.position = trans.position;
				cleanObstacle.transform.rotation = trans.rotation;
				// CLEANOBSTACLE has no case in endSkill, so only the pet's onSkillEnd and the
				// removal of the magnet effect happen there.
				endSkill(SkillType.CLEANOBSTACLE);
		}

		public void ObstacleToGold ()
		{
				endSkill(SkillType.OBSTACLE_TO_GOLD);
		}

		private void FlyByPetStart()
		{
				if (playerContainer.isHavePet) {
						playerContainer.playerModelCtrl.startFlyByPet ();
						// The pet's resting position is captured once and then overridden with the
						// riding pose below.
						if(petOriginalPos == Vector3.up * 100) petOriginalPos = playerContainer.PetContainer.transform.localPosition;
						playerContainer.PetContainer.transform.localPosition = new Vector3(0.9559141f,0.2676792f,-0.3746948f);
				}
		}

		private void FlyByPetEnd()
		{
				if (playerContainer.isHavePet) {
						playerContainer.PetContainer.transform.localPosition = petOriginalPos;
				}
		}

		private void FlyByItemStart()
		{
				// flyerItem must already exist here, because it is dereferenced without a check.
				flyerItem.transform.localScale = Vector3.one;
				flyerItem.transform.localPosition = new Vector3(-1.638311f,0.6439089f,0.3937455f);
				flyerItem.transform.localEulerAngles = new Vector3(1.784793f,-92.84464f,4.055311f);
		}

		private void FlyByItemEnd()
		{
				Destroy(flyerItem);
				
				flyerItem = null;
		}

		///飞行  type=1 精灵  type=2 玩家
		private void StartFly (float duration,int type)
		{
				flyType = type;
				if(!playerContainer.isHavePet) flyType = 2;
				if(!character.isFly)GameEventDispatcher.dispatcherEvent(characterCtrl,new AnimatorEvent(AnimatorEventType.Use_Skill,8));
				character.isInvicinble = true;
				character.isFly = true;
				character.flyHeight = flyHeight;
				character.flySpeedMultiplier = flySpeedMultiplier;
				character.flySpeed = flySpeed;
				flyTime = 0f;
				flyDuration = duration;
				
				// The camera speed effect lasts exactly as long as the flight.
				CameraEffects.Instance.StartSpeedEffect (flyDuration);

				if (playerContainer.isHavePet) {
						if(petOriginalPos == Vector3.up * 100) petOriginalPos = playerContainer.PetContainer.transform.localPosition;
						playerContainer.PetContainer.transform.localPosition = petOriginalPos;
				}
				
				if (null != flyerItem)
				{
						Destroy(flyerItem);
						flyerItem = null;
				}
		}
		
		/// <summary>
		/// Guarded by isFly. On landing the character goes into a jump with 2 s of invincibility,
		/// the game mode returns to NormalRun and the rainbow road is exited.
		/// </summary>
		public void EndFly ()
		{
				if (character.isFly) {
						character.isFly = false;
						character.isJump = true;
						character.isInvicinble = false;
						character.healthy.SetInvincible(2f);

						Master.gameMode = GameMode.NormalRun;

						GameEventDispatcher.dispatcherEvent(characterCtrl,new AnimatorEvent(AnimatorEventType.Rise_To_Air,0));
						RainbowManger.instance.ExitRainbowRoad();
				}
		}

		void Update ()
		{
				// Nothing counts down unless the game is Running.
				if(Master.GameState != GameState.Running) return;

				if (character.isFly) {
						if(GameControl.Instance.isLevelMode)
						{
								// In level mode, every active effect adds deltaTime, so two
								// effects at once add it twice per frame. Riding adds nothing.
								DynamicData.UsePropTime += Time.deltaTime;
						}
						flyTime += Time.deltaTime;
						
						// The comparison is strict. With a duration of 10, the effect ends on the
						// first frame after 10 s have elapsed. Both flight kinds end through
						// FLY_BY_ITEM, which maps to EndFly.
						if (flyTime > flyDuration) { 
								endSkill(SkillType.FLY_BY_ITEM);
						}											
				}
				if (character.isMagnet) {
						if(GameControl.Instance.isLevelMode)
						{
								DynamicData.UsePropTime += Time.deltaTime;
						}
						magnetTime += Time.deltaTime;
						
						if (magnetTime > magnetDuration) {
								endSkill(SkillType.MAGNET);
						}
				
				}
				if (character.isShield) {
						if(GameControl.Instance.isLevelMode)
						{
								DynamicData.UsePropTime += Time.deltaTime;
						}
						shieldTime += Time.deltaTime;
						
						if (shieldTime > shieldDuration) {
								endSkill(SkillType.SHIELD);
						}
				
				}
				if(character.isRide)
				{
						rideTime += Time.deltaTime;
						if(rideTime>rideDuration)
						{
								EndRideDriver();
						}
				}
				if(character.isSpeedUp)
				{
						if(GameControl.Instance.isLevelMode)
						{
								DynamicData.UsePropTime += Time.deltaTime;
						}
						speedUpTime += Time.deltaTime;

						if(speedUpTime> SpeedUpDuration)
						{
								endSkill(SkillType.SPEEDUP);
						}
				}
		}

		///结束技能 暂时只支持一个技能
		private void endSkill (SkillType skillType)
		{
				if(playerContainer.isHavePet && playerContainer.petModelCtrl!= null) 
						playerContainer.petModelCtrl.onSkillEnd();

				if(magnetEffectObj!=null)Destroy(magnetEffectObj);
				if(Application.isEditor)Debug.Log("endSkill:"+ skillType);
				switch (skillType) {
						
				case SkillType.GrowUp:
						EndGrowUp ();
						break;
				case SkillType.MAGNET:
						EndMagnet ();
						break;
				case SkillType.FLY_BY_PET:
				case SkillType.FLY_BY_ITEM:
						EndFly ();
						break;
				case SkillType.RIDE_DRIVER:
						EndRideDriver();
						break;
				case SkillType.SHIELD:
						EndShield ();
						break;
				case SkillType.SPEEDUP:
						EndSpeedUp ();
						break;

				default:
						break;
				}
		}

		public void EndGrowUp ()
		{
				// Guarded by isGrowUp. The model is scaled to a uniform 1.1 rather than to its
				// size before growing, and 1.5 s of invincibility follows.
				if (character.isGrowUp) {
						character.isGrowUp = false;
						character.isInvicinble = false;
						
						character.healthy.SetInvincible(1.5f);
						ModelScaler.instance.ScaleMode (playerContainer.PlayerContainer.gameObject, Vector3.one * 1.1f, growAnim);
				}
		}

		private void EndMagnet ()
		{

				character.isMagnet = false;
				if (magnetEffectObj != null)
						Destroy (magnetEffectObj);
		}

		private void EndShield ()
		{
				character.isShield = false;
				Destroy (shieldParticle);
		}

		/// <summary>
		/// Resumes play and spawns a clear-obstacle object at the character's pose. Its
		/// ShowSkillMoveCtr is removed at once with DestroyImmediate rather than at the end of the
		/// frame, and its CleanObstacleItem is initialised with (0, 2.5).
		/// </summary>
		public void OnWeaponSkillOver()
		{
				Master.GameState = GameState.Running;
				if (null != CleanObstaclePrefab)
				{
						GameObject cleanObstacle = Instantiate (CleanObstaclePrefab);
						cleanObstacle.transform.position = trans.position;
						cleanObstacle.transform.rotation = trans.rotation;

						ShowSkillMoveCtr ssmc = cleanObstacle.GetComponent<ShowSkillMoveCtr>();
						if (null != ssmc)
						{
								DestroyImmediate(ssmc);
						}

						CleanObstacleItem coi = cleanObstacle.GetComponent<CleanObstacleItem>();
						if (null != coi)
						{
								coi.Init(0, 2.5f);
						}
				}
		}

		/// <summary>
		/// Same steps as OnWeaponSkillOver: resume, spawn at the character's pose, strip
		/// ShowSkillMoveCtr and initialise CleanObstacleItem with (0, 2.5).
		/// </summary>
		public void OnSkillOver()
		{
				Master.GameState = GameState.Running;
				if (null != CleanObstaclePrefab)
				{
						GameObject cleanObstacle = Instantiate (CleanObstaclePrefab);
						cleanObstacle.transform.position = trans.position;
						cleanObstacle.transform.rotation = trans.rotation;
						
						ShowSkillMoveCtr ssmc = cleanObstacle.GetComponent<ShowSkillMoveCtr>();
						if (null != ssmc)
						{
								DestroyImmediate(ssmc);
						}
						
						CleanObstacleItem coi = cleanObstacle.GetComponent<CleanObstacleItem>();
						if (null != coi)
						{
								coi.Init(0, 2.5f);
						}
				}
		}
}
