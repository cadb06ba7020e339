/// <summary>
/// 服务器下发的界面开关（ServerData 参数，没有下发时用默认值）和登录状态
/// </summary>
public class DataController
{
    private static DataController _instance;

    /// <summary>
    /// The instance is created on first access and reused after that.
    /// </summary>
    public static DataController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DataController();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 渠道登录是否成功（登录回调设置）
    /// </summary>
    public static bool s_Is_LoginSuccess = false;

    private static bool Switch(string name, bool defaultValue)
    {
        // A switch is on only when the parameter is exactly 1. A default of true maps to 1 and
        // false to 0, and any other sent value, such as 2, reads as off.
        return ServerData.GetIntParam(name, defaultValue ? 1 : 0) == 1;
    }

    /// <summary>
    /// 商店里是否显示超级特权礼包
    /// </summary>
    public static bool IsShowSuperPrivilegeGift()
    {
        return Switch("showSuperPrivilegeGift", true);
    }

    /// <summary>
    /// 超级特权礼包（物品 1021）是否已购买
    /// </summary>
    public static bool IsSuperPrivilegeBought()
    {
        // Ownership means a count above zero for item 1021.
        return ItemManager.instance.GetItem(1021).Count > 0;
    }

    /// <summary>
    /// 是否使用规范（审核）版界面，没有下发时为 defaultValue
    /// </summary>
    public bool UseValidateUI(bool defaultValue)
    {
        return Switch("validateUI", defaultValue);
    }

    /// <summary>
    /// 购买按钮上的文字
    /// </summary>
    public string GetButtonWord(bool defaultValidate)
    {
        // The key is chosen first and then passed through LanguageManager, so the button shows the
        // translated text.
        return LanguageManager.GetString(UseValidateUI(defaultValidate) ? "确认购买" : "立即购买");
    }

    /// <summary>
    /// 结算界面是否显示推送
    /// </summary>
    public bool IsShowPushInResult()
    {
        return Switch("showPushInResult", true);
    }

    /// <summary>
    /// 礼包是否用小按钮的规范界面
    /// </summary>
    public bool IsSmallBtnUI()
    {
        // Like the other shop switches, it defaults to on when the server sends nothing.
        return Switch("smallBtnUI", true);
    }
}
