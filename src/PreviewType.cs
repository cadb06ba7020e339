/// <summary>
/// 预览面板预览的东西
/// </summary>
public enum PreviewType
{
    /// <summary>
    /// Implicit values 0, 1 and 2 follow declaration order, so reordering renumbers them.
    /// </summary>
    预览武器,
    预览宠物,
    预览神光棒
}
