/*
 * Instantiates pet prefabs from Resources through a lazily created singleton. Ids inside the
 * configured range load their own prefab and any other id loads the egg prefab. curLoadId
 * remembers the last in-range id that was loaded.
 */
using UnityEngine;

/// <summary>
/// 宠物模型：Resources/Pets/Pet{id}（带 PetAnimsCtrl），没有这只宠物时为 Pets/PetEgg；
/// 下载界面用的 Spine 动画：Resources/Pets/PetSpine{id}（带 SkeletonAnimation）。模型都随包，不用下载。
/// </summary>
public class PetModelManager
{
    static PetModelManager _instance;

    public static PetModelManager SharedPetModelManager()
    {
        if (_instance == null)
        {
            _instance = new PetModelManager();
        }
        return _instance;
    }

    /// <summary>
    /// 最近加载模型的宠物
    /// </summary>
    public int curLoadId = PetManager.PetStartId;

    /// <summary>
    /// 宠物模型已在本地（随包的宠物都是）
    /// </summary>
    public bool IsLoadPetModel(int petId)
    {
        // The range starts at PetStartId and spans the pet count, so four pets accept 31..34.
        return petId >= PetManager.PetStartId && petId < PetManager.PetStartId + PetManager.SharedPetManager().GetPetCount();
    }

    /// <summary>
    /// 新建宠物模型；界面用的放在 UI 层
    /// </summary>
    public GameObject GetPetModel(int petId, ModelType type)
    {
        string name = IsLoadPetModel(petId) ? "Pet" + petId : "PetEgg";
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("Pets/" + name));
        // Renaming removes the clone suffix Unity adds, so the object name matches the prefab
        // name.
        go.name = name;
        if (type != ModelType.PetModel)
        {
            go.SetRecursivelyLayer(LayerMask.NameToLayer("UI"));
        }
        if (IsLoadPetModel(petId))
        {
            curLoadId = petId;
        }
        return go;
    }

    /// <summary>
    /// 新建宠物的 Spine 动画
    /// </summary>
    public GameObject getPetSpine(int petId)
    {
        // There is no range check here; the id goes into the path as it is.
        return Object.Instantiate(Resources.Load<GameObject>("Pets/PetSpine" + petId));
    }
}
