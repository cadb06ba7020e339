/*
 * Runs the revive screen shown when the player dies, showing the hurt role model and a revive
 * button that is either priced or free. OnEnable resets the daily free-revive count on a new day,
 * chooses the button label from VIP level and use count, and may raise a tutorial mask over the
 * upgrade button. OnResurrection applies the same VIP rule to decide between a free revive and a
 * paid one. Gaining ItemID.Vip1 re-runs OnEnable so the button updates at once.
 */
using Howin;using System;using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.UI;using DG.Tweening;using lormevel;
public class GameRessurectPanel:MonoBehaviour{public const string Name="GameResurrectPanel";private static GameRessurectPanel _instance;public static GameRessurectPanel instance{get{return _instance;}}
public Transform rolePos;public PriceItem currency;public Text btnText;
private GameObject player;private PayPrice price;private UIAnimatorControl playerAni;public GameObject fingerObj;
private int priceId=0;
public GameObject freeRessurectByPlayAds;
public GameObject vipRessurect;
/// <summary>
/// Declining to revive leads to the challenge result for challenge levels and to the normal result
/// screen otherwise.
/// </summary>
public void OnClose(){UIManager.instance.HidePanel(Name);if(LTUIInterface.instance.CurLevelType==LevelType.挑战){ChallengeResultPanel.Show(false,0);
}else{GameResultUI.Show(-1);}}
void Awake(){_instance=this;GameEventDispatcher.addListener("ItemCountChangeEvent",this.OnItemUnlockEvent);}void OnDestroy(){GameEventDispatcher.removeListener("ItemCountChangeEvent",this.OnItemUnlockEvent);}
public void OnItemUnlockEvent(System.Object sender,GameEvent evt){if(!gameObject.activeSelf){return;}ItemCountChangeEvent eventData=evt as ItemCountChangeEvent;switch(eventData.itemId){case ItemID.Vip1:this.OnEnable();break;};}
public GameObject BlackMask;public GameObject UpLevelBtn;public GameObject FuHuoBtn;
/// <summary>
/// Only when the tutorial mask is up: hides it and moves the finger back beside the revive button.
/// </summary>
public void ResetMaskAndFinger(){if(BlackMask.activeSelf){BlackMask.SetActive(false);fingerObj.transform.SetParent(FuHuoBtn.transform.parent);fingerObj.transform.localScale=Vector3.one;fingerObj.transform.localPosition=FuHuoBtn.transform.localPosition+new Vector3(110,-36,0);}}
public void OnEnable(){CreateRoleModel();System.DateTime now=System.DateTime.Now;System.DateTime lastTime=VipManager.instance.LastFreeResurrectTime;
// A last free revive on an earlier day of the year or an earlier year resets today's count, e.g.
// last use on day 200 and now day 201.
if(lastTime.DayOfYear<now.DayOfYear||lastTime.Year<now.Year){VipManager.instance.TodayFreeResurrectCount=0;}RefreshVipMessage(); priceId=ItemManager.instance.GetItem(ItemID.复活).price;
BlackMask.SetActive(false);
// Shows a price when none of the free cases apply: VIP 0 always pays, and VIP 1, 2 or 3 and above
// pay once today's count reaches 1, 2 or 3. Example: VIP 2 with one use gives the free label.
// Level 1 or a zero IsFirstResurrect also gives the free label.
if(ModelLevelManager.instance.CurLevelID!=1&&LTUIInterface.instance.IsFirstResurrect!=0&&(ModelLevelManager.instance.CurLevelID!=1||LTUIInterface.instance.gameModel!=GameModel.LevelModel)&&(VipManager.instance.TodayFreeResurrectCount>=3||VipManager.instance.getVipLevel()<=2)&&(VipManager.instance.TodayFreeResurrectCount>=2||VipManager.instance.getVipLevel()<=1)&&(VipManager.instance.TodayFreeResurrectCount>=1||!(VipManager.instance.getVipLevel()>0))){price=PayTools.GetPrice(priceId);currency.gameObject.SetActive(true);currency.Refresh(price);btnText.text=LanguageManager.GetString("复活");fingerObj.SetActive(false);}else{currency.gameObject.SetActive(false);btnText.text=LanguageManager.GetString("免费复活");}
// Tutorial for the start role at level 1: every ancestor up to the one named UIPanel is moved to
// last sibling, then the mask, button and finger are placed so they draw above everything else.
int roleId=GameDataManager.getCurrentRoleId();if(roleId==RoleManager.RoleStartId&&ItemManager.instance.GetItem(ItemID.热情女孩).Level==1){Transform ancestor=UpLevelBtn.transform.parent;while(ancestor!=null&&ancestor.gameObject.name!="UIPanel"){ancestor.SetAsLastSibling();ancestor=ancestor.parent;}BlackMask.SetActive(true);BlackMask.transform.SetParent(UpLevelBtn.transform.parent);BlackMask.transform.localScale=Vector3.one;BlackMask.transform.localPosition=new Vector3(0,0,-400);BlackMask.transform.SetAsLastSibling();UpLevelBtn.transform.SetAsLastSibling();transform.SetAsLastSibling();fingerObj.SetActive(true);fingerObj.transform.SetParent(UpLevelBtn.transform.parent);fingerObj.transform.localScale=Vector3.one;fingerObj.transform.localPosition=UpLevelBtn.transform.localPosition+new Vector3(94,-36,0);fingerObj.transform.SetAsLastSibling();}
// iPhone and test mode get the ad-revive button; other platforms get the VIP revive button.
if(Application.platform==RuntimePlatform.IPhonePlayer||TestIOS.instance.isTestIOS){vipRessurect.SetActive(false);freeRessurectByPlayAds.SetActive(true);}else{vipRessurect.SetActive(true);freeRessurectByPlayAds.SetActive(false);}}
private void RefreshVipMessage(){int todyTotalCount=VipManager.instance.GetVipRessurectCount(-1);int loseTodayCount=VipManager.instance.TodayFreeResurrectCount;}public void OnVipResClick(){MusicManager.instance.PlayBtnClick();VipShowPanel.Show("");}
private void CreateRoleModel(){
int roleId=GameDataManager.getCurrentRoleId();
// Destroys the previous model so each enable shows one; layer 5 is Unity's UI layer, so the UI
// camera renders it.
if(player!=null){GameObject.Destroy(player);}player=rolePos.AddChild(RoleManager.instance.GetRoleModelWithWeapon(roleId));UI_TransformExtension.SetRecursivelyLayer(player,5);playerAni=player.GetComponent<UIAnimatorControl>();playerAni.PlayHurt();}
public void OnResurrection(){ 
 MusicManager.instance.PlayBtnClick();AldeniaManager.instance.logSender.SendPageLog(false,"复活界面","人物复活按钮","");int vipLevel=VipManager.instance.getVipLevel();
// Level 1, a zero IsFirstResurrect or no VIP always pays. Otherwise each VIP level gives that many
// free revives a day, e.g. VIP 2 gets two, and each stamps the time that OnEnable uses for the
// daily reset.
if(vipLevel<=0||ModelLevelManager.instance.CurLevelID==1||LTUIInterface.instance.IsFirstResurrect==0){LTUIInterface.instance.PayResurrect(PayPos.复活按钮);}else{if(VipManager.instance.TodayFreeResurrectCount<vipLevel){VipManager.instance.TodayFreeResurrectCount=VipManager.instance.TodayFreeResurrectCount+1;VipManager.instance.LastFreeResurrectTime=System.DateTime.Now;LTUIInterface.instance.PlayerResurrection();}else{LTUIInterface.instance.PayResurrect(PayPos.复活按钮);}}}
public void OnResurrectionByPlayAdVideo(){AldeniaManager.instance.logSender.SendPageLog(false,"复活界面","播放广告免费复活","");LTUIInterface.instance.PlayerResurrection();}
/// <summary>
/// The log is sent only while the role is below max level, but the upgrade panel opens either way.
/// </summary>
public void OnUpgradeRole(){if(ItemManager.instance.GetItem(GameDataManager.getCurrentRoleId()).Level<RoleManager.instance.GetRoleMaxLevel()){AldeniaManager.instance.logSender.SendPageLog(false,"复活界面","人物升级按钮","");}MusicManager.instance.PlayBtnClick();RoleUpgradePanel.Show(GameDataManager.getCurrentRoleId());}
}
