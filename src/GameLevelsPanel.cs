/*
 * Drives the level-map screen by showing a scrolling chapter page of level buttons, the currency
 * counts and side buttons that open shop, pet, role and gift panels. Show opens the panel, then
 * RefershNewLevelPage picks the page from the last shown level and hands off to TrueRefresh.
 * TrueRefresh either tweens the newly opened level or goes straight to RefreshLevelButton, which
 * redraws every button and spawns boss avatars. Update eases the page toward the current level
 * until the first mouse press. Item-count events keep the currency texts and the first-play marker
 * current while the panel is active.
 */
using Howin;using System;using System.Collections.Generic;using UnityEngine;using UnityEngine.UI;using lormevel;using DG.Tweening;using cn.sharesdk.unity3d;
public class GameLevelsPanel:MonoBehaviour{public const string Name="GameLevelsPanel";public ModelLevelManager levelManager;public static GameLevelsPanel instance;public int chapterIndex;
public List<GameObject> levelContainer;public List<LevelItem> newLevels;public List<SpecialLevelItem> specialLevels;public GameObject bossAvatar;public GameObject levelItemPrefab;
public ModelLevelPosition levelPos;float yDistance=0;public GameObject preBtn;public GameObject nextBtn;public DragPagePanel pagePanel;public Transform bossTrans;public GameObject RobotGiftIcon;public float[] posY;
void Awake(){levelManager=ModelLevelManager.instance;instance=this;GameEventDispatcher.addListener("ItemCountChangeEvent",OnItemCountChange);}void OnEnable(){if(!LoadingGameUI.Is_Preload){GiftsPushManager.instance.CheckIsShowGift(GiftIndex.straggerPackage);}}
/// <summary>
/// Level id the map was last drawn for; -1 until RefershNewLevelPage reads it from the level
/// manager.
/// </summary>
void OnDestroy(){GameEventDispatcher.removeListener("ItemCountChangeEvent",OnItemCountChange);}int lastLevel=-1;
/// <summary>
/// While true, Update keeps pulling the page toward the current level; ResetDragPanel sets it and
/// the first mouse press clears it.
/// </summary>
private bool isShowCurLevel=true;public float showCurLevelSpeed=3;void Update(){
if(Input.GetMouseButtonDown(0)&&isShowCurLevel){isShowCurLevel=false;}
// Lerps only the y position toward posY[lastLevel-1], so posY is indexed by level id minus one;
// with speed 3 and 60 fps each frame closes about 5% of the remaining gap.
if(isShowCurLevel){pagePanel.gameObject.transform.localPosition=new Vector3(pagePanel.gameObject.transform.localPosition.x,Mathf.Lerp(pagePanel.gameObject.transform.localPosition.y,posY[lastLevel-1],showCurLevelSpeed*Time.deltaTime),pagePanel.gameObject.transform.localPosition.z);
}}
/// <summary>
/// Ignores events while the panel is inactive; the currency texts are rebuilt only when the changed
/// item is ItemID.钻石 or ItemID.金币.
/// </summary>
public Transform levelContainerPos;public Text chapterName;public Text nameText;public ScrollRect scrolll;public GameObject firstPlayerObj;void OnItemCountChange(System.Object sender,GameEvent evt){if(!gameObject.activeSelf){return;}RefreshFirstPlayObj();ItemCountChangeEvent e=evt as ItemCountChangeEvent;if(e.itemId==ItemID.钻石||e.itemId==ItemID.金币){RefreshCurrency();}}private void RefreshFirstPlayObj(){firstPlayerObj.SetActive(LTUIInterface.instance.IsFirstPlayerGif==0);}
/// <summary>
/// Leaves the map by hiding this panel, restoring the scene camera with its animation off and
/// reopening the role panel for the current role.
/// </summary>
public void OnClose(){MusicManager.instance.PlayBtnClick();UIManager.instance.HidePanel(Name);DemoSceneManager.instance.ShowScCamera();DemoSceneManager.instance.ToggleCameraAni(false);RolesPanel.Show(GameDataManager.getCurrentRoleId());LTUIInterface.instance.UIOpenPageId(6);
}
/// <summary>
/// ShowPanel runs before any use of instance, which Awake assigns; the refresh passes firstIn so
/// the page-change handler and chapter index are set up.
/// </summary>
public static void Show(){UIManager.instance.ShowPanel(Name,0);instance.RefershNewLevelPage(true);instance.RefreshCurrency();instance.ResetDragPanel();
}
/// <summary>
/// Snaps the page to the first stored height and turns auto-scroll back on, so Update then glides
/// from posY[0] to the current level.
/// </summary>
public void ResetDragPanel(){isShowCurLevel=true;pagePanel.gameObject.transform.localPosition=new Vector3(pagePanel.gameObject.transform.localPosition.x,posY[0],pagePanel.gameObject.transform.localPosition.z);
}
/// <summary>
/// isFirstIn is set on every refresh and cleared by the first pet-button press, so that press can
/// take a different path in ShowPushPetPanel.
/// </summary>
public static void Hide(){UIManager.instance.HidePanel(Name);}bool isFirstIn=false;public void RefershNewLevelPage(bool firstIn=false){
// Removing SetCurPage before adding it keeps exactly one subscription however many times the panel
// is shown.
isFirstIn=true;RefreshFirstPlayObj();if(firstIn){if(pagePanel!=null){pagePanel.pageChangeEvent-=SetCurPage;pagePanel.pageChangeEvent+=SetCurPage;}}
// Levels up to 30 map to page (level-1)/LevelsPerChapter+1, so with 10 levels per chapter level 15
// opens page 2; anything above 30 opens page 3.
lastLevel=levelManager.uiShowLevelId;if(lastLevel<=30){pagePanel.SetPageId((lastLevel-1)/ModelLevelManager.LevelsPerChapter+1);}else{pagePanel.SetPageId(3);}
// The robot gift icon is shown only while the player holds none of ItemID.机器人碎片.
TrueRefresh(firstIn);RobotGiftIcon.SetActive(ItemManager.instance.GetItem(ItemID.机器人碎片).Count<=0);
if(Application.platform==RuntimePlatform.IPhonePlayer||TestIOS.instance.isTestIOS){getFreeDiamondBtn.SetActive(true);}else{getFreeDiamondBtn.SetActive(false);}
}
private void RefreshPage(){}
/// <summary>
/// chapterIndex is recomputed only on a first-in refresh; otherwise the previously chosen chapter
/// is redrawn.
/// </summary>
private void TrueRefresh(bool firstIn){if(firstIn){chapterIndex=levelManager.GetNowChapter();}int Count;Count=levelManager.GetChapterLevelNumber(chapterIndex);RefreshSpecialLevel();
// A shown level that differs from the manager's last level index means a new level has opened
// since the map was last drawn.
if(lastLevel>0&&lastLevel!=levelManager.lastLevelIndex()){int firstIndex=levelManager.FirstLevelInChapter(chapterIndex);
// The offset from the chapter's first level picks the button to animate; when a previous button
// exists it is passed in too, and RefreshLevelButton runs as the tween's callback. A negative
// offset skips the tween.
if(lastLevel-firstIndex>=0){HowinLog.Error("执行到了新开启关卡的动画逻辑");if(lastLevel-firstIndex-1>=0){newLevels[lastLevel-firstIndex].PlayNextLevelTween(this.RefreshLevelButton,newLevels[lastLevel-firstIndex-1]);}else{newLevels[lastLevel-firstIndex].PlayNextLevelTween(this.RefreshLevelButton);}}else{this.RefreshLevelButton();}
// Recording the new last level here means the unlock tween plays only once.
lastLevel=levelManager.lastLevelIndex();levelManager.uiShowLevelId=lastLevel;}else{
this.RefreshLevelButton();}StoryManager.instance.ShowStoryPanel();
}
private void RefreshLevelButton(){int Count=levelManager.GetChapterLevelNumber(chapterIndex);int firstIndex=levelManager.FirstLevelInChapter(chapterIndex);
// Each button draws its own state and the line joining it to the next; the last button has no
// following line.
for(int i=0;i<newLevels.Count;i++){newLevels[i].RefreshLevel();if(i<newLevels.Count-1){newLevels[i].RefreshLine(newLevels[i+1]);}}
lastLevel=levelManager.uiShowLevelId=levelManager.lastLevelIndex();ShowBossAni();
}
/// <summary>
/// Removes all existing boss avatars first, so repeated refreshes do not stack copies. Returns
/// false when the last level has no boss actions.
/// </summary>
public bool ShowBossAni(){UI_TransformExtension.DeleteAllChild(bossTrans);List<levelActionConfig> acList=UIBossActionManager.instance.GetBossActions(levelManager.lastLevelIndex());
int Count=levelManager.GetChapterLevelNumber(chapterIndex);if(acList==null||acList.Count==0){return false;}int firstIndex=levelManager.FirstLevelInChapter(chapterIndex);
// Each avatar starts on its positionId button; a move action collects every button from positionId
// through targetId inclusive, e.g. 3 to 5 gives three path points.
for(int i=0;i<acList.Count;i++){GameObject go=bossTrans.AddChild(bossAvatar);LevelItem startItem=GetLvelItem(acList[i].positionId);Vector2 startPos=new Vector2(startItem.transform.localPosition.x,startItem.transform.localPosition.y);go.transform.localPosition=startPos;go.name="boss"+acList[i].boosId;Vector2 pathPoint=startPos;List<Vector2> paths=new List<Vector2>();if(acList[i].acType==UIBossActionType.move){for(int j=acList[i].positionId;j<=acList[i].targetId;j++){LevelItem pathItem=GetLvelItem(j);pathPoint=new Vector2(pathItem.transform.localPosition.x,pathItem.transform.localPosition.y);paths.Add(pathPoint);}}
UIBossAvatarItem item=go.GetComponent<UIBossAvatarItem>();item.RefreshBossAni(acList[i],paths);}return true;}
/// <summary>
/// Linear search by level id; returns null when no button in newLevels matches.
/// </summary>
LevelItem GetLvelItem(int levelId){foreach(LevelItem item in newLevels){if(item.levelId==levelId){return item;}}return null;}
/// <summary>
/// A special level stays visible while its state is zero or below and is hidden once the state is
/// positive.
/// </summary>
private void RefreshSpecialLevel(){for(int i=0;i<specialLevels.Count;i++){int state=ModelLevelManager.instance.GetSpeLvState(specialLevels[i].ChId);if(state<=0){specialLevels[i].gameObject.SetActive(true);}else{specialLevels[i].gameObject.SetActive(false);}}}
/// <summary>
/// Matches by parsing each button's label text, so the label must hold a plain integer; only the
/// first match plays the effect.
/// </summary>
public void ShowOpenNewLevelEffect(int levelID){foreach(LevelItem item in newLevels){if(int.Parse(item.levelIdLabel.text)==levelID){item.ShowOpenNewEffect();return;}}
}
/// <summary>
/// Both texts are rebuilt from the current item counts.
/// </summary>
private void RefreshCurrency(){coinText.text=""+ItemManager.instance.GetItem((int)ItemID.金币).Count;diamondText.text=""+ItemManager.instance.GetItem((int)ItemID.钻石).Count;}public Text coinText;public Text diamondText;
public void ShowVip(){AldeniaManager.instance.logSender.SendPageLog(false,"关卡列表界面","打开VIP界面按钮","");MusicManager.instance.PlayBtnClick();VipShowPanel.Show("关卡列表页面");}
public GameObject getFreeDiamondBtn;
public void ShowStovePanel(){}
public void OnNextPage(){MusicManager.instance.PlayBtnClick();pagePanel.OnNextPage();}public void OnPrePage(){MusicManager.instance.PlayBtnClick();pagePanel.OnPrePage();}
/// <summary>
/// Pages run 1 to 3: the previous button hides on page 1 and the next button on page 3.
/// </summary>
public void OpenStore(){MusicManager.instance.PlayBtnClick();StoreUI.Show(UIManager.instance.GetTopPanelZ()+200);
}public void SetCurPage(int pageIndex){curPageIndex=pageIndex;nameText.text="地图"+curPageIndex;preBtn.SetActive(pageIndex!=1);nextBtn.SetActive(pageIndex!=3);}
private int curPageIndex=0;
/// <summary>
/// Alternates 1, 0, 1... so only every other role-button press can push a gift panel.
/// </summary>
private int randomPushTurn=1;
public void ShowRoleUpPanel(){AldeniaManager.instance.logSender.SendPageLog(false,"关卡列表界面","角色按钮","");MusicManager.instance.PlayBtnClick(); 
// On a push turn r is 0, 1 or 2. Case 0 checks robot pieces before armour parts, case 1 checks
// them in the reverse order, and case 2 offers the little gift only when its flag is set off
// iPhone and test mode. Every fallback and every non-push turn opens role upgrade.
int roleId=GameDataManager.getCurrentRoleId();if(randomPushTurn==1){int r=UnityEngine.Random.Range(0,3);bool hasAllParts=ItemManager.instance.GetItem((int)ItemID.甲)
.Count>0&&ItemManager.instance.GetItem((int)ItemID.手套).Count>0&&ItemManager.instance.GetItem((int)ItemID.靴).Count>0;if(r==0){if(ItemManager.instance.GetItem(ItemID.机器人碎片).Count<=0){RobotGiftPanel.Show(null,300);}else if(!hasAllParts){zhuanshulibao.Show(UIManager.instance.GetTopPanelZ()+500);}else{RoleUpgradePanel.Show(roleId);}}else if(r==1){if(!hasAllParts){zhuanshulibao.Show(UIManager.instance.GetTopPanelZ()+500);}else if(ItemManager.instance.GetItem(ItemID.机器人碎片).Count<=0){RobotGiftPanel.Show(null,300);}else{RoleUpgradePanel.Show(roleId);}}else if(r==2){if(LTUIInterface.instance.UINewPlayerGifFirst&&Application.platform!=RuntimePlatform.IPhonePlayer&&!TestIOS.instance.isTestIOS){LittleGiftPanel.Show(UIManager.instance.GetTopPanelZ()+500,null);}else{RoleUpgradePanel.Show(roleId);}}}else{RoleUpgradePanel.Show(roleId);}randomPushTurn=(randomPushTurn+1)%2;
}
/// <summary>
/// On the first press after a refresh with pets still missing, the pet gift panel opens instead of
/// a preview.
/// </summary>
public void ShowPushPetPanel(){AldeniaManager.instance.logSender.SendPageLog(false,"关卡列表界面","宠物按钮","");MusicManager.instance.PlayBtnClick();if(isFirstIn){isFirstIn=false;if(!PetManager.SharedPetManager().IsAllPetGot()){chongwulibao.Show(UIManager.instance.GetTopPanelZ()+1000);return;}}int firstPetID=(int)ItemID.飞天蜜蜂冲锋者;int mainPetCount=PetManager.SharedPetManager().GetPetCount();if(!PetManager.SharedPetManager().IsAllPetGot()){for(int i=firstPetID;i<firstPetID+mainPetCount;i++){
// Previews the first pet id in the range that the player does not own.
if(ItemManager.instance.GetItem(i).Count<=0){PreviewPanel.Show(i,PreviewType.预览宠物,300,OpenUIFrom.GameLevels);return;}}}else{if(!PetManager.SharedPetManager().IsAllPetEvoleToMax()){for(int i=firstPetID;i<firstPetID+mainPetCount;i++){
// With every pet owned, previews the first pet below its maximum evolution, or a random pet in the
// range once all are maxed; the integer Random.Range excludes its upper bound.
PetAttribute petAttri=PetManager.SharedPetManager().GetPetAttribute(i);if(petAttri.m_EvoLevel<petAttri.GetMaxEvoLevel()){PreviewPanel.Show(i,PreviewType.预览宠物,300,OpenUIFrom.GameLevels);return;}}}else{PreviewPanel.Show(UnityEngine.Random.Range(firstPetID,firstPetID+mainPetCount),PreviewType.预览宠物,300,OpenUIFrom.GameLevels);return;}}}
public void ShowLotteryPanel(){AldeniaManager.instance.logSender.SendPageLog(false,"关卡列表界面","打开十连抽界面按钮","");MusicManager.instance.PlayBtnClick();UIManager.instance.ShowPanel("LotteryPanel",0);
}
public void ShowPkPanel(){}
public void EnterKillBeast(){AldeniaManager.instance.logSender.SendPageLog(false,"关卡列表界面","打怪兽按钮","");KillBeastPanel.Show(300);}
public void OpenRobotGift(){AldeniaManager.instance.logSender.SendPageLog(false,"关卡列表界面","机甲礼包按钮","");RobotGiftPanel.Show(null,300);}}
