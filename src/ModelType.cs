/// <summary>
/// 宠物模型的用处：PetModel 为开始场景里的 3D 模型，其余在界面上（UI 层）
/// </summary>
public enum ModelType
{
    PetModel,
    UI,
    UIAnim,
    HomePageType,
}
