/// <summary>
/// 关卡信息（LevelModelManager 持有）
/// </summary>
public class LevelInfo
{
}
