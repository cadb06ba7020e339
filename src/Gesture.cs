/// <summary>
/// 新手引导提示的手势
/// </summary>
public enum Gesture
{
    点击
}
