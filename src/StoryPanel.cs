/*
 * Dialogue page: Refresh loads a story and shows its first line, and each click moves to the next
 * line, hiding the panel after the last one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 剧情对白界面：点一下显示下一句，说完关闭
/// </summary>
public class StoryPanel : MonoBehaviour
{
    public const string Name = "StoryPanel";
    public static StoryPanel instance;

    public Text speakerText;
    public Text contentText;

    private StoryClass story;
    private int lineIndex;

    void Awake()
    {
        instance = this;
    }

    public void Refresh(StoryClass sc)
    {
        story = sc;
        lineIndex = 0;
        speakerText.text = sc.speaker;
        ShowLine();
    }

    private void ShowLine()
    {
        // An empty line list shows blank text, and the first click then hides the panel.
        contentText.text = lineIndex < story.lines.Count ? story.lines[lineIndex] : "";
    }

    public void OnClick()
    {
        lineIndex++;
        if (lineIndex < story.lines.Count)
        {
            ShowLine();
        }
        else
        {
            UIManager.instance.HidePanel(Name, false);
        }
    }
}
