/// <summary>
/// 多语言文本：键就是中文原文，返回键对应的文本（即原文）
/// </summary>
public static class LanguageManager
{
    /// <summary>
    /// Always returns the key itself, so callers get the Chinese source text.
    /// </summary>
    public static string GetString(string key)
    {
        return key;
    }
}
