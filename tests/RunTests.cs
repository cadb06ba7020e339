using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// In-run gameplay in a level's run: the level scene as the Host builds it.
/// </summary>
public class RunTests : EngineTest
{
    /// <summary>
    /// The first level, entered from the map as a player does.
    /// </summary>
    private static PlayerControl EnterLevel()
    {
        // Booting first builds the menu and map that EnterLevel walks through; index 0 is the
        // first level.
        BootToMenu();
        return EnterLevel(0);
    }

    [Fact]
    public void KillLevelEndsFailedWhenTheTrackEndsShortOfItsTarget()
    {
        EnterKillLevel();
        // Nothing is tapped, so the track runs out before the kill target is met and the result
        // panel shows its failed-run restart label.
        RunUntil(() => Panel("GameResultPanel") != null);
        Assert.Equal("再玩一局", Panel<GameResultUI>("GameResultPanel").restartText.text);
        Assert.Equal(9, ModelLevelManager.instance.lastLevelIndex());
    }

    [Fact]
    public void TutorialTipThenItsPauseUntilTheMonsterIsTappedThenTheEndClosesItForGood()
    {
        EnterLevel();
        // One second in, the tip is up; five more seconds hide it and pause the game behind the
        // tap hint.
        StandIn.RunSeconds(1f);
        Text tip = TutorialManager.Instance.tipText;
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("tap the monster", tip.text);
        StandIn.RunSeconds(5f);
        Assert.False(tip.gameObject.activeSelf);
        Assert.Equal(GameState.Pause, Master.GameState);
        Assert.True(TutorialManager.Instance.tapHint.activeSelf);
        // Only the tap on the tutorial monster lifts the pause; one frame lets its handler run.
        Program.Tap("TutorialTap/LocalMonster");
        StandIn.RunFrames(1);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.False(TutorialManager.Instance.tapHint.activeSelf);
        // Two seconds later the tutorial ends and TutorialDone is saved as 1, the flag the other
        // tests set up front to skip the tutorial.
        StandIn.RunSeconds(2f);
        Assert.False(TutorialManager.Instance.IsTutorial);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialDone"));
    }

    [Fact]
    public void TappingTheSurfacedMonsterKnocksItAwayForFiftyPoints()
    {
        // Marking the tutorial done keeps its pause from stopping the run before the monster
        // surfaces.
        PlayerPrefs.SetInt("TutorialDone", 1);
        EnterLevel();
        StandIn.RunSeconds(7.2f);
        TapAttack monster = GameObject.Find("Monster1").GetComponent<TapAttack>();
        Vector3 start = monster.child.localPosition;
        // Score is read just before the tap, so the +50 check does not depend on coins picked up
        // earlier.
        int score = DynamicData.RunScore;
        Program.Tap("Monster1");
        StandIn.RunFrames(1);
        Assert.Equal(score + 50, DynamicData.RunScore);
        Assert.Equal(1, GameDataManager.getVali(G_DataType.KILL_NUM));
        StandIn.RunSeconds(0.5f);
        // Half a second after the tap the monster's child has moved from where it surfaced, which
        // is the knock-away.
        Assert.NotEqual(start, monster.child.localPosition);
    }

    [Fact]
    public void FalloffOnTheTrackSlowsTimeAndItsExitSetsItBack()
    {
        PlayerControl player = EnterKillLevel();
        // Time slows once z passes 655 and is back to exactly 1 past 751.
        RunUntil(() => player.trans.position.z > 655f);
        Assert.True(Time.timeScale < 1f);
        RunUntil(() => player.trans.position.z > 751f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PropsOnTheTrackStartTheirSkillsThePlayerLandsAfterTheFlightAndThePetsSkillButtonClearsTheObstacleButNotWhileThePlayerIsDead()
    {
        PlayerPrefs.SetInt("TutorialDone", 1);
        PlayerControl player = EnterLevel();
        Transform camera = CameraFollow.Instance.transform;
        GameObject obstacle = GameObject.Find("Obstacle");
        // At 9 s the magnet is on and 35 coins are in; 2.2 s later the magnet has ended and flight
        // has begun.
        StandIn.RunSeconds(9f);
        Assert.True(player.character.isMagnet);
        Assert.Equal(35, GameDataManager.getVali(G_DataType.COIN));
        StandIn.RunSeconds(2.2f);
        Assert.False(player.character.isMagnet);
        Assert.True(player.character.isFly);
        // After flight the player is still airborne. Two seconds later he has landed, with the
        // camera 6 units above him to one decimal place.
        RunUntil(() => !player.character.isFly);
        Assert.True(player.character.isInArir);
        StandIn.RunSeconds(2f);
        Assert.False(player.character.isInArir);
        Assert.Equal(player.trans.position.y + 6f, camera.position.y, 1);
        Assert.Equal(31, GameDataManager.getVali(G_DataType.PET_ID));
        GameRunUI.instance.OnSkill();
        // cast again during the cut-in: the first cut-in goes with the second
        StandIn.RunSeconds(0.5f);
        GameRunUI.instance.OnSkill();
        // 1.6 s after the second cast no cut-in clone remains and the obstacle is inactive.
        StandIn.RunSeconds(1.6f);
        Assert.DoesNotContain(StandIn.AllLiveObjects(), g => g.name == "skillCGPrefab(Clone)");
        Assert.False(obstacle.activeSelf);
        // With the player dead, the skill press does not resume play: two seconds on the game is
        // still paused.
        RunUntil(() => player.character.healthy.isDie);
        GameRunUI.instance.OnSkill();
        StandIn.RunSeconds(2f);
        Assert.Equal(GameState.Pause, Master.GameState);
    }

    /// <summary>
    /// The third skill chosen on the pet page (pet 31's flight, pet 33's speed-up), then into the third level.
    /// </summary>
    private static PlayerControl EnterTheThirdLevelWithThePetsThirdSkill()
    {
        BootToMenu();
        // The pet page opens from the fight value panel. Skill index 2 is the third skill,
        // zero-based.
        UIFightValuePanel.Show(100);
        Panel<UIFightValuePanel>(UIFightValuePanel.Name).ShowPetUI();
        PetChooseUI.instance.setCurSkillIndex(2);
        PetChooseUI.instance.OnClose();
        // Stars on levels 1 and 2 open the third level, which is index 2 for EnterLevel.
        PlayerPrefs.SetInt("ModelLevelStar1", 1);
        PlayerPrefs.SetInt("ModelLevelStar2", 1);
        return EnterLevel(2);
    }

    [Fact]
    public void TheSkillChosenOnThePetPageStartsAfterItsCutInForThePetTheLevelBrings()
    {
        PlayerControl player = EnterTheThirdLevelWithThePetsThirdSkill();
        RunUntil(() => GameDataManager.getVali(G_DataType.PET_ID) == 33);
        // The skill press pauses the game at once for the cut-in.
        GameRunUI.instance.OnSkill();
        Assert.Equal(GameState.Pause, Master.GameState);
        // The cut-in is started by calling the animation event receiver directly, as the animation
        // would; 1.6 s later play resumes with the speed-up on.
        player.GetComponentInChildren<PlayerAnimationEventReceiver>().CreateSkillCG();
        StandIn.RunSeconds(1.6f);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.True(player.character.isSpeedUp);
    }

    [Fact]
    public void APetsFlightJustAfterTheFlyersRiseKeepsThePlayerUpAndItsOwnRiseLandsHim()
    {
        PlayerControl player = EnterTheThirdLevelWithThePetsThirdSkill();
        // The track's own flight rises and ends before pet 31 comes up and its flight is cast.
        RunUntil(() => player.character.isFly);
        RunUntil(() => !player.character.isFly);
        RunUntil(() => GameDataManager.getVali(G_DataType.PET_ID) == 31);
        GameRunUI.instance.OnSkill();
        player.GetComponentInChildren<PlayerAnimationEventReceiver>().CreateSkillCG();
        RunUntil(() => player.character.isFly);
        // Two seconds into the pet's flight the player is airborne. After it ends he is still up
        // at 0.8 s and has landed by 1.3 s.
        StandIn.RunSeconds(2f);
        Assert.True(player.character.isInArir);
        RunUntil(() => !player.character.isFly);
        StandIn.RunSeconds(0.8f);
        Assert.True(player.character.isInArir);
        StandIn.RunSeconds(0.5f);
        Assert.False(player.character.isInArir);
    }

    [Fact]
    public void AmbientWavesPlayTheirSoundWithTheirAnimationInTheRun()
    {
        EnterLevel();
        StandIn.RunSeconds(1f);
        Assert.True(GameObject.Find("Ambient").GetComponent<AudioSource>().isPlaying);
    }
}
