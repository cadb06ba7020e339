/*
 * Shows the pet download panel and puts a looping spine model of the pet being loaded into its pet
 * slot. Show writes petId through the static instance before CreateSpine reads it, so Awake must
 * already have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetDowlandUI : MonoBehaviour {
    public const string Name = "PetDowlandPanel";                               // 面板名称
    public Slider slider;
    public Transform petPos;
    private int petId;
    public static PetDowlandUI instance;                // 宠物下载面板单例
    private WWW petAssetWWW;

    private void Awake() {
        instance = this;    // 给单例赋值
    }
    public static void Show() {
        UIManager.instance.ShowPanel(Name, 0);
        instance.petId = PetModelManager.SharedPetModelManager().curLoadId;
        instance.CreateSpine();
    }

    GameObject CreateSpine()
    {
        // Clears any earlier model under petPos so repeated Show calls leave a single pet. The new
        // one is then parented and reset to identity rotation, unit scale and zero offset.
        UI_TransformExtension.DeleteAllChild(petPos);
        GameObject newPet = PetModelManager.SharedPetModelManager().getPetSpine(petId);
        newPet.transform.parent = petPos;
        newPet.transform.localRotation = Quaternion.identity;
        newPet.transform.localScale = Vector3.one;
        newPet.transform.localPosition = Vector3.zero;

        SkeletonAnimation skeletonAnimation = newPet.GetComponent<SkeletonAnimation>();
        // Pet id 33 loops "daiji2" on track 0, and every other id loops "daiji".
        if (petId == 33)
        {
            skeletonAnimation.state.SetAnimation(0, "daiji2", true);
        }
        else
        { 
            skeletonAnimation.state.SetAnimation(0, "daiji", true);
        }

        return newPet;
    }

    private void Update()
    {
    }

}
