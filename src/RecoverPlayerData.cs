/*
 * Restores non-consumable iOS purchases, only on iPhone or when the iOS test flag is set. After
 * checking a one-time PlayerPrefs flag, it shows a native alert, and callback index "0" starts the
 * store restore. The per-product callback then re-grants the VIP level, every unowned role item or
 * every unowned pet item, depending on the product identifier.
 */
using System;
using UnityEngine;

public class RecoverPlayerData : MonoBehaviour 
{
    private static OnServerCallback restoreCall;
    private static OnIOSPaySuccess restoreTransactionsResult;
    public void OnClickToRecoverPlayerData()
	{
        OnRestoreTransaction();

    }
    /// <summary>
    /// 恢复应用内购买
    /// </summary>
    public void OnRestoreTransaction()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || TestIOS.instance.isTestIOS)
        {
            // The flag is written only inside the restore callback, so closing the alert leaves it
            // at 0 and the button can be used again.
            if (PlayerPrefs.GetInt("Restore_Transcation", 0) == 1)
            {
                UIManager.instance.showAlertTip("已经恢复过应用内购买，请勿重复恢复！");
            }
            else
                IOSSDKManager.instance.ShowIOSAlertView("恢复功能说明",
                    "当游戏卸载又重新安装时，\n点击”恢复“按钮，\n可以恢复该苹果账号上购买过的永久性物品\n(如角色、宠物、VIP等），\n但不包含钻石、金币等消耗性物品和游戏进度。",
                    "恢复", "关闭",
                   new OnServerCallback((index) =>
                   {
                       // Only index "0" starts the restore; any other index does nothing.
                       if (index.Equals("0"))
                       {
                           IOSPaymentManager.instance.restoreCompletedTransactions(new OnIOSPaySuccess((result, chargeId, productIdentifier) =>
                           {
                               PlayerPrefs.SetInt("Restore_Transcation", 1);
                               // Identifiers are expected as two parts separated by '!', and only
                               // the first part is compared. Any other shape is ignored apart from
                               // setting the flag.
                               string[] strs = productIdentifier.Split('!');
                               if (strs != null && strs.Length == 2)
                               {
                                   if (strs[0].Equals("com.dorteza.armorultraman.vip"))
                                   {
                                       VipManager.instance.levelUp();
                                       VipManager.instance.OnVIPLevelUp();
                                       UIManager.instance.showAlertTip("VIP已恢复");
                                   }
                                   else if (strs[0].Equals("com.dorteza.armorultraman.rolegift"))
                                   {
                                       // Walks item ids 100 to 100+GetRoleCount()-1 and grants one
                                       // of each id whose count is 0 or less, so owned ids are not
                                       // duplicated. For example, 5 roles cover ids 100-104.
                                       for (int i = 100; i < 100 + RoleManager.instance.GetRoleCount(); i++)
                                       {
                                           if (ItemManager.instance.GetItem(i).Count <= 0)
                                               ItemManager.instance.AddItem(i,1);
                                       }
                                       UIManager.instance.showAlertTip("奥特家族礼包已恢复");
                                   }
                                   else if (strs[0].Equals("com.dorteza.armorultraman.petgift"))
                                   {
                                       // Same rule for ids starting at 31; for example, 4 pets
                                       // cover ids 31-34.
                                       for (int i = 31; i < 31 + PetManager.SharedPetManager().GetPetCount(); i++)
                                       {
                                           if (ItemManager.instance.GetItem(i).Count <= 0)
                                               ItemManager.instance.AddItem(i,1);
                                       }
                                       UIManager.instance.showAlertTip("宠物礼包已恢复");
                                   }
                               }

                           }));

                       }

                   }));

        }
    }
}
