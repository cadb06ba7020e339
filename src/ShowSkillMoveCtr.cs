/*
 * Pooled flying skill object. Init fixes the path and marks the object busy, and Update lerps it
 * along that path until the duration runs out.
 */
using UnityEngine;

/// <summary>
/// 预览中打出去的技能体：神光棒技能飞向预览台上第 index 个障碍物，武器技能向前飞；
/// 飞完 duration 后隐藏，isAvailable 置回 true 供复用
/// </summary>
public class ShowSkillMoveCtr : MonoBehaviour
{
    [HowinInspectorLabel("向前飞的速度")]
    public float speed = 10f;
    public bool isAvailable = true;

    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float timer;

    public void Init(int index, float _duration, bool isWeapon = false)
    {
        from = transform.position;
        // The default end is straight ahead at speed × duration; for example, speed 10 for 0.5 s
        // ends 5 units forward.
        to = from + transform.forward * (speed * _duration);
        Transform[] targets = DemoSceneManager.instance != null ? DemoSceneManager.instance.PrevBox.ObstaclePos : null;
        if (!isWeapon && targets != null && targets.Length > 0)
        {
            // index wraps with modulo, so index 4 with 3 obstacles targets the second one.
            to = targets[index % targets.Length].position;
        }
        duration = _duration;
        timer = 0f;
        isAvailable = false;
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (isAvailable)
        {
            return;
        }
        timer += Time.deltaTime;
        // A zero or negative duration jumps straight to the end and finishes in the same frame.
        transform.position = Vector3.Lerp(from, to, duration > 0f ? timer / duration : 1f);
        if (timer >= duration)
        {
            isAvailable = true;
            gameObject.SetActive(false);
        }
    }
}
