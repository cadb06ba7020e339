/*
 * Sets up the player's ship by making sure player and pet containers exist as children and that a
 * PlayerModelCtrl sits under the player container. It builds a pet model from petId into the pet
 * container. Ride and airship calls play animations on the AnimatorControl found up the parent
 * chain, and are skipped when there is none or it has no animator. The airship ride is timed in
 * Update, which counts down only while the game state is Running, so a pause holds the remaining
 * time.
 */
using UnityEngine;

/// <summary>
/// 玩家的船：角色与宠物的容器，宠物的生成，骑乘座驾与飞艇
/// </summary>
public class ShipsControl : MonoBehaviour
{
    public Transform PlayerContainer;
    public Transform PetContainer;

    [HideInInspector]
    public int petId;
    [HideInInspector]
    public bool isHavePet;
    [HideInInspector]
    public PetModelCtrl petModelCtrl;
    [HideInInspector]
    public PlayerModelCtrl playerModelCtrl;

    /// <summary>
    /// 骑飞艇的时长
    /// </summary>
    public float airShipDuration = 10f;
    /// <summary>
    /// Negative means no airship ride is running; StartRideAirShip sets it to airShipDuration and
    /// Update counts it below zero.
    /// </summary>
    private float airShipTime = -1f;

    void Awake()
    {
        if (PlayerContainer == null)
        {
            PlayerContainer = MakeContainer("PlayerContainer");
        }
        if (PetContainer == null)
        {
            PetContainer = MakeContainer("PetContainer");
        }
        // Runs after the containers exist, so there is a transform to search; an existing
        // PlayerModelCtrl under the container is used before adding a new one.
        playerModelCtrl = PlayerContainer.GetComponentInChildren<PlayerModelCtrl>();
        if (playerModelCtrl == null)
        {
            playerModelCtrl = PlayerContainer.gameObject.AddComponent<PlayerModelCtrl>();
        }
    }

    private Transform MakeContainer(string name)
    {
        // An existing child with this name is reused; a new one is zeroed locally so it sits
        // exactly on the ship.
        Transform t = transform.FindChild(name);
        if (t == null)
        {
            t = new GameObject(name).transform;
            t.parent = transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
        }
        return t;
    }

    /// <summary>
    /// 船上角色的动画控制（没有 Animator 时为 null）
    /// </summary>
    private AnimatorControl PlayerAnimator()
    {
        AnimatorControl animatorCtrl = GetComponentInParent<AnimatorControl>();
        return animatorCtrl != null && animatorCtrl.animator != null ? animatorCtrl : null;
    }

    /// <summary>
    /// 按 petId 生成宠物模型放进宠物容器
    /// </summary>
    public void CreatePet()
    {
        // The previous pet is destroyed first, so calling again with a new petId replaces the
        // model rather than stacking a second one.
        if (petModelCtrl != null)
        {
            Destroy(petModelCtrl.gameObject);
        }
        GameObject pet = PetModelManager.SharedPetModelManager().GetPetModel(petId, ModelType.PetModel);
        pet.transform.parent = PetContainer;
        pet.transform.localPosition = Vector3.zero;
        pet.transform.localRotation = Quaternion.identity;
        petModelCtrl = pet.GetComponent<PetModelCtrl>();
        if (petModelCtrl == null)
        {
            petModelCtrl = pet.AddComponent<PetModelCtrl>();
        }
        isHavePet = true;
    }

    public void startRide()
    {
        AnimatorControl animatorCtrl = PlayerAnimator();
        if (animatorCtrl != null)
        {
            animatorCtrl.playRide();
        }
    }

    public void endRide()
    {
        AnimatorControl animatorCtrl = PlayerAnimator();
        if (animatorCtrl != null)
        {
            animatorCtrl.stopPlayRide();
        }
    }

    /// <summary>
    /// 骑飞艇，airShipDuration 秒后下来
    /// </summary>
    public void StartRideAirShip()
    {
        airShipTime = airShipDuration;
        AnimatorControl animatorCtrl = PlayerAnimator();
        if (animatorCtrl != null)
        {
            animatorCtrl.playRideAirShip();
        }
    }

    void Update()
    {
        if (airShipTime < 0f || Master.GameState != GameState.Running)
        {
            return;
        }
        airShipTime -= Time.deltaTime;
        AnimatorControl animatorCtrl = PlayerAnimator();
        if (airShipTime < 0f && animatorCtrl != null)
        {
            animatorCtrl.stopPlayRideAirShip();
        }
    }
}
