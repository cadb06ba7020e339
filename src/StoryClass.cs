using System.Collections.Generic;

/// <summary>
/// 一段剧情（StoryConfig 里的一项）：到达某关时播放的对白
/// </summary>
public class StoryClass
{
    public int id;
    /// <summary>
    /// 当前关卡为此关时播放
    /// </summary>
    public int levelId;
    public string speaker;
    /// <summary>
    /// Initialized so an entry without lines still has an empty list.
    /// </summary>
    public List<string> lines = new List<string>();
}
