/*
 * Lazily created singleton holding the StoryConfig list, loaded in the constructor and reloaded
 * when the config update callback names StoryConfig. ShowStoryPanel picks the first story for the
 * last level index whose PlayerPrefs flag is unset, marks it and passes it to the level map UI.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 剧情：到达某关时在关卡地图上播放一次对白（StoryConfig）
/// </summary>
public class StoryManager
{
    private static StoryManager _instance;
    public static StoryManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StoryManager();
            }
            return _instance;
        }
    }

    private List<StoryClass> stories = new List<StoryClass>();

    private StoryManager()
    {
        Initialize();
    }

    public void Initialize()
    {
        FileUtil.loadConfig<List<StoryClass>>("StoryConfig", ref stories, OnCfgUpdateResult);
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == "StoryConfig")
        {
            Initialize();
        }
    }

    /// <summary>
    /// 当前关卡有未播放的剧情就显示
    /// </summary>
    public void ShowStoryPanel()
    {
        int levelId = ModelLevelManager.instance.lastLevelIndex();
        foreach (StoryClass sc in stories)
        {
            if (sc.levelId == levelId && PlayerPrefs.GetInt("StoryShown" + sc.id, 0) == 0)
            {
                // The flag is written before the panel is shown, and only one story is shown per
                // call even if several match.
                PlayerPrefs.SetInt("StoryShown" + sc.id, 1);
                ModelLevelUIController.ModelLevelImpl.ShowStoryPanel(sc);
                return;
            }
        }
    }
}
