/// <summary>
/// 提示条的移动阶段：未开始、出现中、停留、消失中
/// </summary>
public enum TipMoveState
{
    /// <summary>
    /// Members follow the tip's lifecycle order: not started, coming in, staying, going out.
    /// </summary>
    None,
    Appear,
    Show,
    Disappera,
}
