/// <summary>
/// 返回主场景后去的页面（LoadGameSceneUI.Show 的 toPos）
/// </summary>
public static class LoadSceneType
{
    /// <summary>
    /// 从游戏返回：显示角色页和关卡列表
    /// </summary>
    public const int 主界面加载游戏主界面 = 1;
}
