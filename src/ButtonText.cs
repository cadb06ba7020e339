/// <summary>
/// 推送界面按钮上的文字（LanguageManager 的键）；Init 在支付 SDK 初始化后按界面开关取购买按钮文字
/// </summary>
public static class ButtonText
{
    /// <summary>
    /// This text is used until Init replaces it. The other four fields keep their initial values.
    /// </summary>
    public static string buyButtonText = "立即购买";
    public static string OneKeyUpgradeRole = "一键升级";
    public static string OneKeyUpgradeEquipMent = "一键升级";
    public static string OneKeyUpgradeWeapon = "一键进化";
    public static string OneKeyUpgradePet = "一键进化";

    public static void Init()
    {
        // Passing false means the purchase word is chosen when the server sends no validateUI
        // switch.
        buyButtonText = DataController.instance.GetButtonWord(false);
    }
}
