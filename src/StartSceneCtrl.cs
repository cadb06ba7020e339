/*
 * Drives a role-selection scene: it swaps the role model shown on the boat, plays selection
 * animations on two groups of preview models, and moves or aims the scene camera between role,
 * pet, ride and level views. CreateRoles plays an exit animation on the current model, and 0.4 s
 * later PlayPlayer2Anima fetches the new model into player2; DestroyPlayer then promotes it to
 * player1 and destroys the old one after durTime. Much of the behaviour depends on isCameraMove,
 * copied from LTUIInterface in Start. Update moves the camera toward or away from the ride while
 * the look flags are set, timed from beginTime. The camera pose for a role is picked from
 * playerCameraPosition using the selected role id minus RoleManager.RoleStartId.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartSceneCtrl : MonoBehaviour
{
    public GameObject sceneCamera;

    public Transform Boat;
    /// <summary>
    /// Model currently on the boat; DestroyPlayer replaces it with player2.
    /// </summary>
    GameObject player1;
    /// <summary>
    /// Newest model, built by PlayPlayer2Anima.
    /// </summary>
    GameObject player2;
    /// <summary>
    /// Camera anchors indexed by roleIndex % 4 when isCameraMove is true, otherwise only index 0 is
    /// used, so moving mode needs at least four entries.
    /// </summary>
    public Transform[] playerCameraPosition;

    /// <summary>
    /// PlayPlayerChoice treats PlayerArray1 followed by PlayerArray2 as one list indexed by role.
    /// </summary>
    public GameObject[] PlayerArray1;

    public GameObject[] PlayerArray2;
    /// <summary>
    /// Zero-based role index with RoleStartId already removed; PlayPlayer2Anima reads it after a
    /// delay, and PlayChoiceAnim reads it too.
    /// </summary>
    int roleIndex;

    public bool isCameraMove;

    public GameObject posA;

    public GameObject CGStartPrefab;

    public GameObject CGSelectRolePrefab;

    public GameObject cameraBac;

    /// <summary>
    /// 播放动画组件
    /// </summary>
    UIAnimatorControl roleAnimator;

    bool isLookRide = false;

    bool isLookPet = false;
    bool isLookXiaoxinFromeRide = false;
    /// <summary>
    /// Update computes its lerp fraction as (Time.time - beginTime) / 2, so a sweep completes in
    /// two seconds, matching the wait in WaitAndStop.
    /// </summary>
    float beginTime;

    public GameObject petPositionObj;
    public Vector3 upPosition;
    public Vector3 downPosition;

    public Vector3 levelPosition;

    public Transform levelRot;
    public Transform petCameraPosition;
    public Vector3 backPosition;
    public Vector3 rolePositon;

    public float durTime = 1f;
    /// <summary>
    /// The CG prefab is created only if the start CG has not played yet; with a fixed camera, posA
    /// is hidden.
    /// </summary>
    void Start()
    {
        if (!LTUIInterface.instance.IsCgStartPlay)
        {
            Instantiate(CGStartPrefab);
        }
        LTUIInterface.instance.mInf.playHumanHello(player1);
        PlayArrayAnim(PlayerArray1);
        isCameraMove = LTUIInterface.instance.isCameraMove;
        if (isCameraMove == false)
        {
            posA.SetActive(false);
        }
    }
    /// <summary>
    /// Start and end points of the ride sweep in Update; ridePosition is the point the camera looks
    /// at in both directions.
    /// </summary>
    Vector3 cameraPosition = new Vector3(-13.03f, 3.59f, 10.29f);
    Vector3 ridePosition = new Vector3(-796.6f, -3.59f, -77f);

    Vector3 cameraLookRidePosition = new Vector3(-8.59f, 4.31f, 12.46f);

    private void OnEnable()
    {
        // The background width follows the aspect ratio while its height stays 3. For example,
        // 1920x1080 gives 1920 * 4.4 / 1080 ≈ 7.82.
        cameraBac.transform.localScale = new Vector3(Screen.width * 4.4f / Screen.height, 3, 1);
    }
    public void Initialize()
    {

    }

    /// <summary>
    /// Rebuilds the role model only in fixed-camera mode; when isCameraMove is true this call does
    /// nothing.
    /// </summary>
    public void UpdateBoatAndRoles(int roleIndex)
    {
        if (isCameraMove == false)
        {
            CreateRoles(roleIndex);
        }
        else
        {
        }
    }

    private void CreateBoat(int roleId = 0)
    {
    }
    /// <summary>
    /// Accepts either a raw role id or a zero-based index: ids at or above RoleStartId are shifted
    /// down. The outgoing model plays the neighbouring role's selection, wrapping over 0..4. Going
    /// next (isLeftClick false) uses index - 1, with 0 wrapping to 4, so roleIndex 0 plays 4. Going
    /// previous uses index + 1, with 4 wrapping to 0.
    /// </summary>
    private void CreateRoles(int roleIndex = 0)
    {
        if (roleIndex >= RoleManager.RoleStartId)
        {
            roleIndex -= RoleManager.RoleStartId;
        }
        this.roleIndex = roleIndex;
        if (player1 != null)
        {
            roleAnimator = player1.GetComponent<UIAnimatorControl>();
            roleAnimator.ShowEffect();
            if (!isLeftClick)
            {
                if (roleIndex == 0)
                {
                    roleAnimator.PlaySelect(4, !isLeftClick);
                }
                else
                {
                    roleAnimator.PlaySelect(roleIndex - 1, !isLeftClick);
                }
            }
            else
            {
                if (roleIndex == 4)
                {
                    roleAnimator.PlaySelect(0, !isLeftClick);
                }
                else
                {
                    roleAnimator.PlaySelect(roleIndex + 1, !isLeftClick);
                }
            }
        }
        // The 0.4 s delay lets the exit animation start before the new model is swapped in.
        Invoke("PlayPlayer2Anima", 0.4f);
    }
    void PlayPlayer2Anima()
    {
        int level = RoleManager.instance.GetRoleLevel(roleIndex);
        player2 = RoleManager.instance.getRoleModel(roleIndex);
        // Must run after player2 is assigned so that DestroyPlayer promotes the new model.
        StartCoroutine("DestroyPlayer");
        AddChildToParent(player2.transform, Boat.transform.FindChild("pos1"));
        player2.transform.localPosition = Vector3.zero;
        roleAnimator = player2.AddComponent<UIAnimatorControl>();
        // roleAnimator now refers to the new model, so PlaySingleSelect replays on it.
        roleAnimator.ShowEffect();
        roleAnimator.PlaySelect(roleIndex, isLeftClick, true);
    }

    /// <summary>
    /// Keeps the old player1, promotes player2, and destroys the old model after durTime only if
    /// both exist. If player2 is null, player1 stays and nothing is destroyed.
    /// </summary>
    IEnumerator DestroyPlayer()
    {
        GameObject oldPlayer = player1;
        if (player2 != null)
        {
            player1 = player2;
        }
        yield return new WaitForSeconds(durTime);
        if (oldPlayer != null && player2 != null)
        {
            Destroy(oldPlayer);
        }
    }

	/// <summary>
	/// Re-shows the model hidden by ZoomOut and plays the choice animation on the first preview
	/// model using the current roleIndex.
	/// </summary>
	void ZoomIn()
    {
		if (player1 != null) {
			player1.SetActive(true);
		}
		StartCoroutine ("PlayZoomIn");
      PlayChoiceAnim(PlayerArray1[0]);
    }

	public void PlaySingleSelect()
	{
		roleAnimator.PlaySelect (roleIndex, true, true);
	}

	void BackZoomIn()
    {
        StartCoroutine(PlayBackZoomIn());
    }

    /// <summary>
    /// Waits one frame, then opens RolesUI with -1 only if the start CG has already played.
    /// </summary>
    IEnumerator PlayZoomIn()
    {
        int roleIndex = LTUIInterface.instance.GetSelectedRoleId() - RoleManager.RoleStartId;
        yield return null;
        int cameraIndex;
        if (isCameraMove)
        {
            cameraIndex = roleIndex % 4;
        }
        else
        {
            cameraIndex = 0;
        }
        if (LTUIInterface.instance.IsCgStartPlay)
        {
            RolesUI.Show(-1);
        }
    }

    IEnumerator PlayBackZoomIn()
    {
        yield return null;
        RolesUI.Show(-1);
    }

    /// <summary>
    /// Hides the current model, then shows MainPanel on the next frame.
    /// </summary>
    void ZoomOut()
    {
       if (player1 != null)
       {
         player1.SetActive(false);
       }
       StartCoroutine("PlayZoomOut");
    }

    IEnumerator PlayZoomOut()
    {
        yield return null;
        UIManager.instance.ShowPanel("MainPanel");
    }

    /// <summary>
    /// Resets the local transform so the child sits exactly on the anchor at unit scale; callers
    /// such as CreatePet override scale afterwards.
    /// </summary>
    void AddChildToParent(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }

    void LookRide()
    {
        StartCoroutine("PlayLookRide");
    }

    void LookXiaoxinFromRide()
    {
        StartCoroutine("PlayBackFromRide");
    }

    void LookPet()
    {
        isLookPet = true;
    }

    /// <summary>
    /// Records beginTime, then after two seconds clears all three look flags, ending the sweep in
    /// Update at fraction 1.
    /// </summary>
    IEnumerator WaitAndStop()
    {
        beginTime = Time.time;
        yield return new WaitForSeconds(2f);
        isLookXiaoxinFromeRide = isLookRide = isLookPet = false;
    }



    /// <summary>
    /// Vector3.Lerp clamps its fraction, so after two seconds the camera holds at the end point
    /// until the flags clear.
    /// </summary>
    void Update()
    {
        if (isLookRide)
        {
            sceneCamera.transform.localPosition = Vector3.Lerp(cameraPosition, cameraLookRidePosition,
            (Time.time - beginTime) / 2);
            sceneCamera.transform.LookAt(ridePosition);
        }
        else if (isLookXiaoxinFromeRide)
        {
            sceneCamera.transform.localPosition = Vector3.Lerp(cameraLookRidePosition, cameraPosition,
           (Time.time - beginTime) / 2);
            sceneCamera.transform.LookAt(ridePosition);
        }


    }

    GameObject Pet;

    /// <summary>
    /// Removes the previous pet, loads the model for id, and parents it under Pet/PetPosition. A
    /// model named PetEgg is shrunk to 0.002 scale; every other model gets unit scale.
    /// </summary>
    public void CreatePet(int id = 0)
    {
        Destroy(Pet);
        Pet = PetModelManager.SharedPetModelManager().GetPetModel(id, ModelType.PetModel);
        GameObject petPosition = transform.FindChild("Pet/PetPosition").gameObject;
        // ChangeDress first waits 0.01 s, so its messages arrive after the pet has been parented
        // and placed below.
        StartCoroutine("ChangeDress", id);
        AddChildToParent(Pet.transform, petPosition.transform);
        Pet.transform.localPosition = new Vector3(0, 0, 0);
        if (Pet.name == "PetEgg")
        {
            Pet.transform.localScale = new Vector3(0.002f, 0.002f, 0.002f);
        }
        else
        {
            Pet.transform.localScale = Vector3.one;
        }
        Pet.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    IEnumerator ChangeDress(int id)
    {
        yield return new WaitForSeconds(0.01f);
        // DontRequireReceiver lets pets without these methods skip the messages without an error.
        Pet.SendMessage("setPetId", id, SendMessageOptions.DontRequireReceiver);
        Pet.SendMessage("updatePetDress", SendMessageOptions.DontRequireReceiver);
    }


    /// <summary>
    /// Raises the pet platform to upPosition and moves the camera to the petCameraPosition pose;
    /// the rotation is applied at once.
    /// </summary>
    public void LookOnPet()
    {
        MoveTo(petPositionObj, upPosition);
        MoveTo(sceneCamera, petCameraPosition.localPosition);
        sceneCamera.transform.localRotation = petCameraPosition.localRotation;
    }

    public void LookXiaoxinFromPet()
    {
        MoveTo(petPositionObj, downPosition);
        // Returns the pet anchor to a fixed local spot before the camera goes back to the role
        // pose.
        transform.FindChild("Pet/PetPosition").localPosition = new Vector3(-8.346f, 3.999f, 5.475f);
        MoveTo(sceneCamera, GetRoleCameraPosition());
        sceneCamera.transform.localRotation = GetRoleCameraRotation();
    }

    public void LookLevelScene()
    {
        MoveTo(sceneCamera, levelPosition);
        sceneCamera.transform.localRotation = levelRot.localRotation;

    }
    public void BackFromLevelScene()
    {
        MoveTo(sceneCamera, GetRoleCameraPosition());
        sceneCamera.transform.localRotation = GetRoleCameraRotation();
    }
    public void LookRoleScene()
    {
        MoveTo(sceneCamera, rolePositon);
    }

    public void MoveTo(GameObject go, Vector3 to,float delyTime=0.5f)
	{
	}

	void RotateTo(GameObject go, Quaternion rot, float delyTime = 0.5f)
	{
	}

    /// <summary>
    /// +1 when moving to the next role, -1 when moving to the previous one.
    /// </summary>
    int speed;

    /// <summary>
    /// Index into animations, taken modulo 5.
    /// </summary>
    int AnimaIndex;

    private bool _isNext = false;
    /// <summary>
    /// Active only in moving-camera mode. Going next from 4 shows PlayerArray2 and uses clip 3
    /// ("Player41"); from 0 it shows PlayerArray1 and uses clip 4 ("Player11"); from 2 it uses clip
    /// 1 ("Player23"). Going previous, the clip index equals nowIndex: 3 switches to PlayerArray1,
    /// and 4 switches to PlayerArray2.
    /// </summary>
    public void PlayPlayerChoice(int nowIndex, bool isNext)
    {
        if (isCameraMove == false)
        {
            return;
        }
        else
        {
            roleIndex = nowIndex;

            speed = isNext ? 1 : -1;
            _isNext = isNext;
            if (isNext)
            {
                if (nowIndex == 4)
                {
                    SetArrayActive(PlayerArray1, false);
                    SetArrayActive(PlayerArray2, true);
                    AnimaIndex = 3;
                }
                else if (nowIndex == 0)
                {
                    SetArrayActive(PlayerArray2, false);
                    SetArrayActive(PlayerArray1, true);
                    AnimaIndex = 4;
                }
                else
                {
                    AnimaIndex = nowIndex - 1;
                }
            }

            if (!isNext)
            {
                if (nowIndex == 3)
                {
                    SetArrayActive(PlayerArray2, false);
                    SetArrayActive(PlayerArray1, true);
                }
                else if (nowIndex == 4)
                {
                    SetArrayActive(PlayerArray1, false);
                    SetArrayActive(PlayerArray2, true);
                }
                AnimaIndex = nowIndex;
            }

            // Maps the role to a preview model across both arrays; with four models in
            // PlayerArray1, roleIndex 4 picks PlayerArray2[0].
            if (roleIndex < PlayerArray1.Length)
            {
                PlayChoiceAnim(PlayerArray1[roleIndex]);
            }
            else
            {
                PlayChoiceAnim(PlayerArray2[roleIndex - PlayerArray1.Length]);
            }
            StartCoroutine("PlayerChoice",animations[AnimaIndex%5]);
        }
    }

    string[] animations = { "Player12", "Player23", "Player34", "Player41", "Player11" };

    /// <summary>
    /// Resets to the first group visible and the second hidden.
    /// </summary>
    public void SetArrayActive()
    {
        foreach (GameObject g in PlayerArray1)
        {
            g.SetActive(true);
        }

        foreach (GameObject g in PlayerArray2)
        {
            g.SetActive(false);
        }
    }

    void SetArrayActive(GameObject[] arry, bool isActive)
    {
        foreach (GameObject g in arry)
        {
            g.SetActive(isActive);
        }
    }

    /// <summary>
    /// Each model receives its 1-based position as the animation number; models without a receiver
    /// ignore the messages.
    /// </summary>
    void PlayArrayAnim(GameObject[] arry)
    {
        for (int i = 0; i < arry.Length; i++)
        {
            arry[i].SendMessage("playSelectRoleAni", i + 1, SendMessageOptions.DontRequireReceiver);
            arry[i].SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
        }
    }


    /// <summary>
    /// Set true by SetMovePre and false by SetMoveNext; CreateRoles uses it to pick the neighbour
    /// role and the PlaySelect direction.
    /// </summary>
    private bool isLeftClick = false;
    public void SetMovePre()
    {
        isLeftClick = true;
    }

    public void SetMoveNext()
    {
        isLeftClick = false;
    }
    /// <summary>
    /// For example, with a selected id of RoleStartId + 5 in moving mode, 5 % 4 = 1 selects
    /// playerCameraPosition[1].
    /// </summary>
    Vector3 GetRoleCameraPosition()
    {
        int roleIndex = LTUIInterface.instance.GetSelectedRoleId() - RoleManager.RoleStartId;
        int cameraIndex;
        if (isCameraMove)
        {
            cameraIndex = roleIndex % 4;
        }
        else
        {
            cameraIndex = 0;
        }
        return playerCameraPosition[cameraIndex].localPosition;
    }

    /// <summary>
    /// Paired by index with lookRotations (Euler degrees) for GoNowPlayer; both hold four entries,
    /// so ids 0..3 are valid.
    /// </summary>
    public Vector3[] lookPositions = {new Vector3(-2.729f,4.187f,13.5806f),
        new Vector3(-4.2247f,4.18736f,11.1961f),
        new Vector3(-8.486f,5.7767f,17.4705f),
        new Vector3(-13.81f,3.5191f,9.07281f)};

    public Vector3[] lookRotations = {new Vector3(0f,179f,0f),
        new Vector3(0f,207.44f,0f),
        new Vector3(13.7537f,198.1f,359.209f),
        new Vector3(334.804f,131.649f,358.679f)};
    Quaternion GetRoleCameraRotation()
    {
        int roleIndex = LTUIInterface.instance.GetSelectedRoleId() - RoleManager.RoleStartId;
        int cameraIndex;
        if (isCameraMove)
        {
            cameraIndex = roleIndex % 4;
        }
        else
        {
            cameraIndex = 0;
        }
        return playerCameraPosition[cameraIndex].localRotation;
    }

    /// <summary>
    /// Uses the field roleIndex + 1, the same 1-based numbering that PlayArrayAnim uses.
    /// </summary>
    public void PlayChoiceAnim(GameObject player)
	{
		player.SendMessage("playSelectRoleAni", roleIndex + 1, SendMessageOptions.DontRequireReceiver);
		player.SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
	}

    public bool IsHaveModel()
    {
        return player1 != null;
    }

	public float tweenTime = 0.5f;

	/// <summary>
	/// Snaps the camera at once, with no tween.
	/// </summary>
	public void GoNowPlayer(int id)
	{
        sceneCamera.transform.localPosition = lookPositions[id];
        sceneCamera.transform.localEulerAngles = lookRotations[id];
	}
}
