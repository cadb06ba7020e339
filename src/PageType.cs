/// <summary>
/// 剧情关卡里可打开的特殊页面
/// </summary>
public enum PageType
{
}
