/*
 * Play restarts the Move coroutine, which places the mover each frame on a Catmull-Rom curve
 * through PathNodes at time / Duration, then sends EndMessage up the parent chain.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 沿路径点（Catmull-Rom 样条）移动 target，用时 Duration；走完后向自身和各上层发送 EndMessage
/// </summary>
public class SplineMoveAni : MonoBehaviour
{
    [HowinInspectorLabel("移动的物体（空则移动自身）")]
    public Transform target;
    [HowinInspectorLabel("路径点")]
    public Transform[] PathNodes = new Transform[0];
    public float Duration = 0.6f;
    [HowinInspectorLabel("走完后发送的消息")]
    public string EndMessage = "OnStarMoveEnd";

    public void Play()
    {
        StopCoroutine("Move");
        StartCoroutine("Move");
    }

    IEnumerator Move()
    {
        Transform mover = target != null ? target : transform;
        float t = 0f;
        while (t < Duration)
        {
            t += Time.deltaTime;
            // With no path nodes the coroutine still waits Duration and sends the message, but
            // nothing moves.
            if (PathNodes.Length > 0)
            {
                mover.position = Evaluate(Mathf.Clamp01(t / Duration));
            }
            yield return null;
        }
        for (Transform tr = transform; tr != null; tr = tr.parent)
        {
            tr.SendMessage(EndMessage, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 路径上 0..1 处的位置
    /// </summary>
    private Vector3 Evaluate(float u)
    {
        // u is spread over the segments and split into segment index i and local s. For example, 4
        // nodes give 3 segments, and u 0.5 gives f 1.5, i 1, s 0.5. At u 1, i is capped to 2 with
        // s 1, which lands on the last node.
        int segments = Mathf.Max(PathNodes.Length - 1, 1);
        float f = u * segments;
        int i = Mathf.Min((int)f, segments - 1);
        float s = f - i;
        Vector3 p0 = Node(i - 1), p1 = Node(i), p2 = Node(i + 1), p3 = Node(i + 2);
        return 0.5f * (2f * p1 + (p2 - p0) * s + (2f * p0 - 5f * p1 + 4f * p2 - p3) * s * s + (3f * p1 - p0 - 3f * p2 + p3) * s * s * s);
    }

    private Vector3 Node(int i)
    {
        // Clamping repeats the first or last node for neighbours past either end.
        return PathNodes[Mathf.Clamp(i, 0, PathNodes.Length - 1)].position;
    }
}
