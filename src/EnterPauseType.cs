/// <summary>
/// 进入暂停界面的方式
/// </summary>
public enum EnterPauseType
{
    /// <summary>
    /// 点击暂停按钮
    /// </summary>
    PauseButton,
}
