/*
 * Plays background music, effects and voice lines on three AudioSources that Awake adds to this
 * GameObject, loading clips by name from Resources under Sound/. The on/off setting is read from
 * PlayerPrefs at startup and saved on each toggle. It mutes all three sources and also makes
 * PlayClip skip playback. Static helpers go through the instance set in Awake and do nothing
 * before it exists.
 */
using UnityEngine;

/// <summary>
/// 声音管理：背景音乐、音效、界面语音三个 AudioSource；声音文件在 Resources/Sound/ 下；音乐开关存档
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    private const string MusicOnKey = "IsMusicOn";
    private const string MenuBGM = "主界面背景音乐";
    /// <summary>
    /// 进入游戏时背景音乐降低到的音量
    /// </summary>
    private const float LowVolume = 0.3f;

    private AudioSource bgmSource;
    private AudioSource effectSource;
    private AudioSource voiceSource;

    /// <summary>
    /// 音乐是否打开（存档）
    /// </summary>
    public bool IsMusicOn;

    void Awake()
    {
        instance = this;
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        bgmSource.playOnAwake = false;
        effectSource = gameObject.AddComponent<AudioSource>();
        effectSource.playOnAwake = false;
        voiceSource = gameObject.AddComponent<AudioSource>();
        voiceSource.playOnAwake = false;
        // A missing saved value defaults to 1, so music starts switched on.
        IsMusicOn = PlayerPrefs.GetInt(MusicOnKey, 1) == 1;
        // This must come after the three sources are created, because it sets their mute flags.
        ApplyMute();
    }

    private static AudioClip LoadClip(string clipName)
    {
        return Resources.Load<AudioClip>("Sound/" + clipName);
    }

    private void ApplyMute()
    {
        bgmSource.mute = effectSource.mute = voiceSource.mute = !IsMusicOn;
    }

    /// <summary>
    /// 音乐打开时在 source 上播放一次名为 clipName 的声音
    /// </summary>
    private void PlayClip(AudioSource source, string clipName)
    {
        // While music is off, nothing is loaded or played, so one-shots requested then are not
        // heard after switching back on.
        if (!IsMusicOn)
        {
            return;
        }
        source.clip = LoadClip(clipName);
        source.PlayOneShot(source.clip);
    }

    /// <summary>
    /// 游戏中的音效
    /// </summary>
    public static void PlayOneShotGame(string clipName)
    {
        if (instance != null)
        {
            instance.PlayClip(instance.effectSource, clipName);
        }
    }

    /// <summary>
    /// 界面语音：语音组 voice 的第 index 个；interrupt 时先停掉正在播的语音
    /// </summary>
    public static void PlayOneShotUI(string voice, bool interrupt, int index)
    {
        if (instance == null)
        {
            return;
        }
        if (interrupt)
        {
            instance.voiceSource.Stop();
        }
        // Voice clips sit in a subfolder named after the group. For example, group "A" with index
        // 3 loads "Sound/A/3".
        instance.PlayClip(instance.voiceSource, voice + "/" + index);
    }

    /// <summary>
    /// 音乐开关
    /// </summary>
    public void Toogle()
    {
        IsMusicOn = !IsMusicOn;
        PlayerPrefs.SetInt(MusicOnKey, IsMusicOn ? 1 : 0);
        PlayerPrefs.Save();
        ApplyMute();
        // Switching on resumes only the background track, and only if a clip was assigned and is
        // not already playing. Effects and voices are one-shots and are not replayed.
        if (IsMusicOn && bgmSource.clip != null && !bgmSource.isPlaying)
        {
            bgmSource.Play();
        }
    }

    /// <summary>
    /// 进入游戏时降低背景音乐音量
    /// </summary>
    public void TurnVolumeDown()
    {
        // The volume stays at this level until PlayMenuBGM sets it back to 1.
        bgmSource.volume = LowVolume;
    }

    public void PlayMenuBGM()
    {
        bgmSource.clip = LoadClip(MenuBGM);
        bgmSource.volume = 1f;
        // When music is off the clip is still assigned, so Toogle can start it later.
        if (IsMusicOn)
        {
            bgmSource.Play();
        }
    }

    public void StopBGM()
    {
        bgmSource.Stop();
    }

    /// <summary>
    /// 停止界面（主界面）背景音乐
    /// </summary>
    public void StopUIMusic()
    {
        // Only stops the track if the current clip is the menu music, since a Resources-loaded
        // clip's name is its file name. Any other background track keeps playing.
        if (bgmSource.clip != null && bgmSource.clip.name == MenuBGM)
        {
            bgmSource.Stop();
        }
    }

    public void PlayBtnClick()
    {
        PlayClip(effectSource, "按钮点击");
    }

    public void PlayCoin()
    {
        PlayClip(effectSource, "金币");
    }

    public void PlayDanChou()
    {
        PlayClip(effectSource, "单抽");
    }

    public void PlayTenChou()
    {
        PlayClip(effectSource, "十连抽");
    }

    public void PlayBuyWeapon(int weaponId)
    {
        // Clip names are built by appending the number, so weaponId 5 loads "Sound/购买武器5".
        PlayClip(voiceSource, "购买武器" + weaponId);
    }

    public void PlayEquipSelect(int index)
    {
        PlayClip(voiceSource, "选择武器" + index);
    }

    public void PlayWeaponUpgrade(int weaponId)
    {
        PlayClip(voiceSource, "武器升级" + weaponId);
    }

    /// <summary>
    /// 结算：角色 roleId 胜利或失败的语音
    /// </summary>
    public void PlayGameResult(int roleId, bool isWin)
    {
        // For example, a win with roleId 2 loads "Sound/胜利2".
        PlayClip(voiceSource, (isWin ? "胜利" : "失败") + roleId);
    }

    /// <summary>
    /// 结算时第 starIndex 颗星的音效
    /// </summary>
    public void PlayStarReward(int starIndex)
    {
        PlayClip(effectSource, "星级奖励" + starIndex);
    }

    public void PlayStorySound(int soundId)
    {
        PlayClip(voiceSource, "剧情" + soundId);
    }

    public void PlayNewPlayerGiftSound()
    {
        PlayClip(voiceSource, "新手礼包");
    }

    public void PlayPetGiftSound()
    {
        PlayClip(voiceSource, "宠物礼包");
    }

    public void PlayRobotGiftSound()
    {
        PlayClip(voiceSource, "机器人礼包");
    }

    public void PlayRoleGiftSound()
    {
        PlayClip(voiceSource, "角色礼包");
    }
}
