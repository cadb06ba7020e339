/// <summary>
/// string 的扩展
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// 转为整数，格式不对时为 0
    /// </summary>
    public static int ToInt(this string s)
    {
        int value;
        // Null, empty, malformed and out-of-range text all yield 0.
        return int.TryParse(s, out value) ? value : 0;
    }
}
