/*
 * Shows a pet's name and one selected skill, and remembers where the panel was opened from. Show
 * opens the panel before it writes through the static instance, so Awake must already have set
 * instance. OnClose hides the panel and then does one of three things: reopens the fight value
 * panel for the current role when opened from UIFight, runs the stored callback for GameRun, or
 * does nothing more for any other source.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 宠物选择界面：宠物名和选中的技能；关闭时回到打开它的地方
/// </summary>
public class PetChooseUI : MonoBehaviour
{
    public const string Name = "PetChooseUI";
    public static PetChooseUI instance;

    public Text PetName;
    public Text SkillName;

    private int petId;
    private OpenUIFrom enterFrom;
    private CallBack_Void closeCallback;
    private int curSkillIndex;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int petId, OpenUIFrom from = OpenUIFrom.UISelectRole, int depth = 0, CallBack_Void callback = null)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.petId = petId;
        instance.enterFrom = from;
        instance.closeCallback = callback;
        instance.PetName.text = ItemManager.instance.GetItem(petId).name;
        instance.setCurSkillIndex(0);
    }

    public int getCurSkillIndex()
    {
        return curSkillIndex;
    }

    public void setCurSkillIndex(int index)
    {
        PetSkill[] skills = PetManager.SharedPetManager().GetPetSkills(petId);
        // Out-of-range indexes clamp, so 5 with three skills selects index 2.
        curSkillIndex = Mathf.Clamp(index, 0, skills.Length - 1);
        SkillName.text = skills[curSkillIndex].m_Name;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
        if (enterFrom == OpenUIFrom.UIFight)
        {
            UIFightValuePanel.Show(GameDataManager.getCurrentRoleId(), false);
        }
        else if (enterFrom == OpenUIFrom.GameRun && closeCallback != null)
        {
            closeCallback();
        }
    }
}
