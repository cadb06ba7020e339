/*
 * Drives a monster drop that flies to the player and grants its pickups. OnEnable may pool the
 * drop at random according to showRatex. It then picks the target (the pet model when the pet is
 * the active skill launcher, else the player) and records the start height and distance. The first
 * Update calls NormalMove, which fixes the direction and distance and switches to MagnetMove.
 * MagnetMove advances along that line with SmoothDamp speed and an arched height until within
 * destroyDis, then grants the pickups, updates the UI and pools the object.
 */
using System;
using UnityEngine;

public class MonsterDropSpawn : SpawnBase
{
    Transform Self;
    Character character;
    Transform playerTransform;
    bool HasHit;

    public float showRatex = 1;

    public float startSpeed;
    public float maxSpeed = 10;
    private float speed = 10;
    float distance;
    public float yOffset = 10;
    public float yPer = 0.5f;

    public PickupData[] pickupDatas;
    bool startMagnet;
    bool canBeMagnet;
    float velocity = 0f;

    public float xOffset = 2;
    public float destroyDis = 1;

    public GameObject particle;
    float maxDistance;
    float startX;
    float startY;
    Vector3 moveDirect;
    Vector3 tempPos;
    void Awake()
    {
        Self = transform;
    }

    void OnEnable()
    {
        float percent = UnityEngine.Random.Range(0, 1f);
        // percent lies in [0,1]; with showRatex 0.3, about 70% of enables pool the drop at once.
        if (percent > showRatex)
        {
            DestroySelf();
            return;
        }

        xOffset = UnityEngine.Random.Range(-xOffset, xOffset);
        canBeMagnet = true;
        startMagnet = false;
        HasHit = false;
        character = PlayerControl.Instance.character;
        speed = startSpeed;
        velocity = 0;
        // DestroySelf clears playerTransform, so each reuse picks its target again.
        if (playerTransform == null)
        {
            if (PlayerControl.Instance.character.skillCtrl.playerContainer.isHavePet && PlayerControl.Instance.character.skillCtrl.skillLauncher == SkillLauncher.PET)
            {
                playerTransform = PlayerControl.Instance.character.skillCtrl.playerContainer.petModelCtrl.transform;

            }
            else
                playerTransform = PlayerControl.Instance.transform;
        }
        maxDistance = Vector3.Distance(transform.position, playerTransform.position);
        startX = transform.position.x;
        startY = transform.position.y;

        // The height gap to the target at enable time, used as the rise of the arc in MagnetMove.
        yOffset = playerTransform.position.y - transform.position.y;
    }


    void Update()
    {
        if (startMagnet)
        {
            MagnetMove();
            return;
        }
        NormalMove();
    }

    void MagnetMove()
    {
        // The ratio runs from about 1 at the start toward 0 at the player, using the distance left
        // after the previous frame.
        float distanceRatio = distance / maxDistance;
        //               速度变化     最大       加速度
        speed = Mathf.SmoothDamp(speed, maxSpeed, ref velocity, 0.5f);
        distance -= Time.deltaTime * speed;
        // Placed back from the current target position along the fixed moveDirect, so the drop
        // follows a moving player.
        tempPos = playerTransform.position - moveDirect * distance;
        // The first sine rises from 0 to yOffset as the ratio goes from 1 to 0; the second adds a
        // hump of up to 10 units at the midpoint; e.g. ratio 0.5 gives startY + 0.707*yOffset +
        // 10.
        tempPos.y = startY + yOffset * Mathf.Sin((1f - distanceRatio) * 0.5f * Mathf.PI) + 10 * Mathf.Sin((1f - distanceRatio) * Mathf.PI);
        transform.position = tempPos;
        if (distance < destroyDis)
        {
            OnContackPlayer();
        }
    }

    void NormalMove()
    {
        if (character == null)
            character = PlayerControl.Instance.character;
        if (playerTransform == null)
        {
            if (PlayerControl.Instance.character.skillCtrl.playerContainer.isHavePet && PlayerControl.Instance.character.skillCtrl.skillLauncher== SkillLauncher.PET)
            {
                playerTransform = PlayerControl.Instance.character.skillCtrl.playerContainer.petModelCtrl.transform;

            }
            else
                playerTransform = PlayerControl.Instance.transform;
        }
        // Runs once per enable: startMagnet sends later frames to MagnetMove, and distance is
        // measured from the current position, while maxDistance was taken at enable.
        startMagnet = true;
        canBeMagnet = false;
        distance = Vector3.Distance(transform.position, playerTransform.position);
        moveDirect = (playerTransform.position - transform.position).normalized;
    }

    void OnContackPlayer()
    {
        startMagnet = false;
        canBeMagnet = false;
        HasHit = true;
        AddPickupData();
        DestroySelf();
    }

    void AddPickupData()
    {
        int start = 0;

        if (MusicManager.instance != null)
        {
            MusicManager.instance.PlayCoin();
        }

        // spawnIDs 2, 3 and 4 send the first pickup to the run panel as "n_type_num" (n = 2, 3 and
        // 1) and set start to 1, so the loop skips it; with no UIManager, start stays 0 and all
        // pickups are granted.
        switch (spawnID)
        {
            case 2:
                if (UIManager.instance != null)
                {
                    start = 1;

                    UIManager.instance.CallPanelFunction("GameRunPanel", "PlayBingGanAni", 2 + "_" + ((int)pickupDatas[0].type + "_" + pickupDatas[0].num));
                    UIManager.instance.GetPanel("GameRunPanel").SendMessage("ShowGold50", this.gameObject, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case 3:
                if (UIManager.instance != null)
                {
                    start = 1;

                    UIManager.instance.CallPanelFunction("GameRunPanel", "PlayBingGanAni", 3 + "_" + ((int)pickupDatas[0].type + "_" + pickupDatas[0].num));
                    UIManager.instance.GetPanel("GameRunPanel").SendMessage("ShowGold50", this.gameObject, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case 4:
                if (UIManager.instance != null)
                {
                    start = 1;

                    UIManager.instance.CallPanelFunction("GameRunPanel", "PlayBingGanAni", 1 + "_" + ((int)pickupDatas[0].type + "_" + pickupDatas[0].num));
                    UIManager.instance.GetPanel("GameRunPanel").SendMessage("ShowGold50", this.gameObject, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case 5:
                if (UIManager.instance != null)
                {
                    UIManager.instance.CallPanelFunction("GameRunPanel", "PlayBoxAni", null);
                }
                break;
            default:
                break;
        }
        // Each entry adds its amount through GameDataManager; coins also raise RunScore outside
        // the tutorial.
        for (int i = start; i < pickupDatas.Length; i++)
        {
            GameDataManager.addVal(pickupDatas[i].type, pickupDatas[i].num);
            if (pickupDatas[i].type == PickUpType.金币 && TutorialManager.Instance.IsTutorial == false)
                DynamicData.RunScore += pickupDatas[i].num;
        }

        if (GameControl.Instance.isLevelMode)
        {
        }
    }

    void DestroySelf()
    {
        if (particle != null && !QualityManager.isLow)
        {
            GameObject bubble = Instantiate(particle, transform.position, transform.rotation);
            // Parented to the target so the effect follows it; this must run before
            // playerTransform is cleared below.
            bubble.transform.parent = playerTransform;
            Destroy(bubble, 1);
        }
        playerTransform = null;
        enabled = false;
        // Disabling stops Update before the object returns to the pool.
        SpawnManager.Instance.AddObjectToPool(gameObject);

    }

}
