/// <summary>
/// 生成物的种类（SpawnBase 的子类）
/// </summary>
public enum SpawnType
{
}
