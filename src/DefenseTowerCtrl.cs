using UnityEngine;

/// <summary>
/// 守塔战要保护的塔
/// </summary>
public class DefenseTowerCtrl : MonoBehaviour
{
    /// <summary>
    /// Plain field with no clamping here, so callers keep it in range.
    /// </summary>
    public float Health;
}
