/// <summary>
/// 一组拾取物出现的方式
/// </summary>
public enum SpawnGroupEffectType
{
    /// <summary>
    /// Implicit values 0, 1, 2 follow declaration order, so reordering changes them.
    /// </summary>
    原地生成,
    匀速下落,
    抛物线
}
