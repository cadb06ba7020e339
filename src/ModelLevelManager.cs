/*
 * Lazy singleton for level progress. It loads level and challenge configs, keeps a sorted list of
 * map levels without challenges, and stores best stars, challenge state and daily counts in
 * PlayerPrefs. Unlocking comes from stars alone, and chapters are derived from level ids.
 * GameFinish resets the reward guard and hands results to ModelLevelUIController.ModelLevelImpl;
 * gameOverAndGetReward then pays rewards once per run and records the best star count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 模块关卡管理：关卡配置（ModelLevelConfig）、章节、星数进度、进入关卡、结算奖励、挑战关卡（SpecialLevelConfig）
/// </summary>
public class ModelLevelManager
{
    /// <summary>
    /// 每章（地图一页）的关卡数
    /// </summary>
    public const int LevelsPerChapter = 10;
    /// <summary>
    /// 每天可挑战的次数
    /// </summary>
    public const int DailyChallengeTimes = 3;

    private static ModelLevelManager _instance;
    public static ModelLevelManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ModelLevelManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 当前（将要/正在进行的）关卡
    /// </summary>
    public int CurLevelID = 1;
    /// <summary>
    /// 本局结束后奖励已发放（结算界面再刷新不再发）
    /// </summary>
    private bool isRewarded = false;

    private List<ModelLevelMessage> levels = new List<ModelLevelMessage>();
    /// <summary>
    /// 地图上的关卡（不含挑战关卡），按id排列
    /// </summary>
    private List<ModelLevelMessage> mainLevels = new List<ModelLevelMessage>();
    private List<SpecialLevelConfig> specialLevels = new List<SpecialLevelConfig>();

    private ModelLevelManager()
    {
        Initialize();
    }

    public void Initialize()
    {
        // Both loads share one callback that reruns this method, so mainLevels is rebuilt after
        // either config reports a change.
        FileUtil.loadConfig<List<ModelLevelMessage>>("ModelLevelConfig", ref levels, OnCfgUpdateResult);
        FileUtil.loadConfig<List<SpecialLevelConfig>>("SpecialLevelConfig", ref specialLevels, OnCfgUpdateResult);
        // Levels of type 挑战 are left out, so they never count toward unlocking, chapters or total
        // stars.
        mainLevels = levels.FindAll(l => l.levelType != (int)LevelType.挑战);
        mainLevels.Sort((a, b) => a.levelID.CompareTo(b.levelID));
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        Initialize();
    }

    #region 关卡与章节
    public ModelLevelMessage GetLevel(int levelId)
    {
        return levels.Find(l => l.levelID == levelId);
    }

    public int getLevelLength()
    {
        return mainLevels.Count;
    }

    /// <summary>
    /// 已开启的最后一关（第一个未通过的关卡，全部通过则为最后一关）
    /// </summary>
    public int lastLevelIndex()
    {
        // e.g. with stars 3, 2, 0, 0 on levels 1–4 this returns 3; with every level passed it
        // returns the last id, and with no levels it returns 0.
        foreach (ModelLevelMessage l in mainLevels)
        {
            if (GetLevelStar(l.levelID) == 0)
            {
                return l.levelID;
            }
        }
        return mainLevels.Count > 0 ? mainLevels[mainLevels.Count - 1].levelID : 0;
    }

    private int GetChapter(int levelId)
    {
        // e.g. ids 1–10 are chapter 1 and id 11 is chapter 2; id 0 also lands in chapter 1 because
        // integer division truncates toward zero.
        return (levelId - 1) / LevelsPerChapter + 1;
    }

    public int GetNowChapter()
    {
        return GetChapter(lastLevelIndex());
    }

    public int GetChapterLevelNumber(int chapter)
    {
        return mainLevels.FindAll(l => GetChapter(l.levelID) == chapter).Count;
    }

    public int FirstLevelInChapter(int chapter)
    {
        ModelLevelMessage first = mainLevels.Find(l => GetChapter(l.levelID) == chapter);
        return first != null ? first.levelID : -1;
    }

    /// <summary>
    /// 关卡地图上次显示到的关卡（与 lastLevelIndex 不同时播放新关卡开启动画）
    /// </summary>
    public int uiShowLevelId
    {
        // Until a value is saved, this defaults to lastLevelIndex, so the two can only differ
        // after a write.
        get { return PlayerPrefs.GetInt("UIShowLevelId", lastLevelIndex()); }
        set { PlayerPrefs.SetInt("UIShowLevelId", value); }
    }

    /// <summary>
    /// 还没有进过关卡地图
    /// </summary>
    public bool IsFirstEnterGameLevelPanel
    {
        // Uses the same key, so the first uiShowLevelId write ends the first-entry state.
        get { return !PlayerPrefs.HasKey("UIShowLevelId"); }
    }

    public string GetTypeNmae(int levelType)
    {
        switch ((LevelType)levelType)
        {
            case LevelType.GetPickup: return "收集";
            case LevelType.HoldTime: return "坚持";
            case LevelType.KillEnemy: return "击杀";
            case LevelType.KillBoss: return "Boss";
            case LevelType.Protect: return "守护";
            case LevelType.KillSpecialEnemy: return "猎杀";
            case LevelType.挑战: return "挑战";
            default: return "";
        }
    }
    #endregion

    #region 星数进度
    /// <summary>
    /// 关卡的最好星数，0 为未通过
    /// </summary>
    private int GetLevelStar(int levelId)
    {
        // Only the best count is stored per level; 0 covers both never played and never passed.
        return PlayerPrefs.GetInt("ModelLevelStar" + levelId, 0);
    }

    private int GetTotalStar()
    {
        int total = 0;
        foreach (ModelLevelMessage l in mainLevels)
        {
            total += GetLevelStar(l.levelID);
        }
        return total;
    }
    #endregion

    #region 关卡信息
    public ModelLevelMessage getModelLevelMessage()
    {
        return GetLevel(CurLevelID);
    }

    public ModelLevelSimpleMessage getModelLevelSimpleMessage(int levelId)
    {
        ModelLevelSimpleMessage mes = new ModelLevelSimpleMessage();
        mes.Full_Message = GetLevel(levelId);
        // Open means at or before the newest open level by id.
        mes.isOpen = levelId <= lastLevelIndex();
        return mes;
    }

    public ModelLevelShowMessage getLevelShowMessage()
    {
        ModelLevelMessage level = GetLevel(CurLevelID);
        ModelLevelShowMessage mes = new ModelLevelShowMessage();
        mes.id = level.levelID;
        mes.levelName = level.levelName;
        mes.levelType = level.levelType;
        mes.target = level.target;
        mes.starTargets = level.starConditions;
        mes.iconSprite = level.targetSprite;
        mes.starNumber = GetLevelStar(level.levelID);
        mes.levelRewards = LevelReward.ToItems(level.rewards);
        foreach (Item item in mes.levelRewards)
        {
            mes.probablyRewardSpriteName.Add(item.spriteName);
        }
        mes.Star_Reward = new List<Item>[level.starRewards.Count];
        for (int i = 0; i < level.starRewards.Count; i++)
        {
            mes.Star_Reward[i] = LevelReward.ToItems(level.starRewards[i]);
        }
        mes.vipReward = LevelReward.ToItems(level.vipRewards);
        return mes;
    }
    #endregion

    #region 进入与结算
    /// <summary>
    /// 能否进入当前关卡
    /// </summary>
    public EnterGameResult enterGame()
    {
        ModelLevelMessage level = GetLevel(CurLevelID);
        // Level ids beyond the newest open one count as locked, and an unknown id is reported the
        // same way.
        if (level == null || CurLevelID > lastLevelIndex())
        {
            return EnterGameResult.PreLevelIsNotPass;
        }
        // Stars are summed over map levels only; e.g. needStar 12 with 10 stars in total gives
        // StarBarrier.
        if (GetTotalStar() < level.needStar)
        {
            return EnterGameResult.StarBarrier;
        }
        return EnterGameResult.Access;
    }

    /// <summary>
    /// 关卡结束（成功或失败）：交给界面显示结算
    /// </summary>
    public void GameFinish(float point)
    {
        // Reset here so the next gameOverAndGetReward call for this run can pay out.
        isRewarded = false;
        ModelLevelInterface impl = ModelLevelUIController.ModelLevelImpl;
        impl.StopBGMWhenModelLevelGameOver();
        // A run counts as a win when it earns at least one star.
        impl.PlayGameResultVoice(getModelLevelMessage().GetStarNumber(point) > 0);
        if (LTUIInterface.instance.CurLevelType == LevelType.挑战 && getModelLevelMessage().GetStarNumber(point) == 0)
        {
            // A zero-star challenge run gets ChallengeZeroStar before the usual result-screen
            // call.
            impl.ChallengeZeroStar();
        }
        impl.GameFinish(point);
    }

    /// <summary>
    /// 玩家死亡：暂停并打开复活界面
    /// </summary>
    public void GameDead(float point)
    {
        // Pause is set before the panel opens; PlayerResurrection later sets Running again.
        Master.GameState = GameState.Pause;
        ModelLevelUIController.ModelLevelImpl.SetResurrectMessage(new ChallengeFailedResultMessage(CurLevelID, point));
        UIManager.instance.ShowPanel("GameResurrectPanel", 0);
    }

    /// <summary>
    /// 结算当前关卡：算星数；通过则发关卡奖励和新达到星级的奖励，记录最好星数
    /// </summary>
    public GameOverMessage gameOverAndGetReward(int point)
    {
        ModelLevelMessage level = GetLevel(CurLevelID);
        // A negative point always gives 0 stars, so no rewards are paid.
        int stars = point < 0 ? 0 : level.GetStarNumber(point);
        int best = GetLevelStar(level.levelID);
        // The guard makes repeated calls within one run pay nothing more until GameFinish clears
        // it.
        if (stars > 0 && !isRewarded)
        {
            isRewarded = true;
            // The base rewards are paid on every passing run, not only the first.
            getRewardByItems(LevelReward.ToItems(level.rewards));
            // Only tiers above the previous best pay out, e.g. best 1 and stars 3 pay
            // starRewards[1] and [2]; replays at or below the best get none.
            for (int i = best; i < stars && i < level.starRewards.Count; i++)
            {
                getRewardByItems(LevelReward.ToItems(level.starRewards[i]));
            }
            if (stars > best)
            {
                PlayerPrefs.SetInt("ModelLevelStar" + level.levelID, stars);
            }
        }
        // The current-level value is written even when the run failed.
        GameDataManager.setVal(G_DataType.当前关卡, level.levelID);

        GameOverMessage mes = new GameOverMessage();
        mes.Full_Message = level;
        mes.starNumber = stars;
        mes.target = level.target;
        mes.iconSprite = level.targetSprite;
        // VIP rewards are listed here for display; this method does not add them.
        mes.VIP_Reward = LevelReward.ToItems(level.vipRewards);
        return mes;
    }

    public void getRewardByItems(List<Item> items)
    {
        foreach (Item item in items)
        {
            // Each item's Count is added to the player's stock, saved and announced by
            // ItemManager.
            ItemManager.instance.AddItem(item.itemId, item.Count);
        }
    }
    #endregion

    #region 挑战关卡
    public SpecialLevelConfig GetSpecialMessage(int chId)
    {
        return specialLevels.Find(s => s.ChId == chId);
    }

    /// <summary>
    /// 挑战主奖励状态：0 未领取，1 已领取
    /// </summary>
    public int GetSpeLvState(int chId)
    {
        return PlayerPrefs.GetInt("SpeLvState" + chId, 0);
    }

    public void SetSpeLvState(int chId)
    {
        PlayerPrefs.SetInt("SpeLvState" + chId, 1);
    }

    /// <summary>
    /// 挑战已完成的次数
    /// </summary>
    public int GetSpeLvCompCount(int chId)
    {
        return PlayerPrefs.GetInt("SpeLvCompCount" + chId, 0);
    }

    public void SetSpeLvCompCount(int chId, int count)
    {
        PlayerPrefs.SetInt("SpeLvCompCount" + chId, count);
    }

    /// <summary>
    /// 今天剩余的挑战次数（每天恢复）
    /// </summary>
    public int SpecialLvChCount
    {
        get
        {
            // A stored day other than today means a new day, so the full 3 are returned, and
            // nothing is written until the setter runs.
            if (PlayerPrefs.GetInt("SpecialLvChDay", 0) != Today())
            {
                return DailyChallengeTimes;
            }
            return PlayerPrefs.GetInt("SpecialLvChCount", DailyChallengeTimes);
        }
        set
        {
            // Writing the day together with the count marks that count as today's.
            PlayerPrefs.SetInt("SpecialLvChDay", Today());
            PlayerPrefs.SetInt("SpecialLvChCount", value);
        }
    }

    private static int Today()
    {
        DateTime now = DateTime.Now;
        // Year × 1000 plus day of year (1–366) gives a distinct number for each calendar day.
        return now.Year * 1000 + now.DayOfYear;
    }
    #endregion
}
