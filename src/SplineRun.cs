using System;

/// <summary>
/// 沿样条跑动时的参数：角色离样条的高度
/// </summary>
[Serializable]
public class SplineRun
{
    /// <summary>
    /// Saved and shown with its owner because the class is Serializable.
    /// </summary>
    public float height;
}
