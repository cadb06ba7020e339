/*
 * Controls a collectible that waits for the player or flies to them, then grants its pickups. Each
 * Update first runs coinShapeEffect and skips the rest while it returns true. Otherwise NormalMove
 * starts magnet flight within autoAbsortDistance, either when the character's magnet is on or
 * whenever isAbsorb is set. MagnetMove homes on a point half a unit above the player with rising
 * speed. Touching the player's trigger, or closing within one unit, grants the pickups, reports
 * them for level targets and returns the object to the pool. PickupData pairs a type with an
 * amount.
 */
using System;
using UnityEngine;

public class PickupSpawn : SpawnBase
{
    Transform Self;
    Character character;
    Transform playerTransform;
    bool HasHit;
    float distance;

    public float autoAbsortDistance = 25;
    public PickupData[] pickupDatas;

    public GameObject particle;
    public CoinShapeEffect coinShapeEffect;

    private float speed = 10;
    private float velocity = 0f;
    private float time;
    private Vector3 moveDirect;
    bool startMagnet;
    bool canBeMagnet;

    SpawnGroupEffectType effectType;
    private float shift;//水平偏移
    private float forward;//向前偏移
    private float height; //垂直偏移
    private float startSpeed;//初始飞行速度
    private float gravity;//重力
    private bool isShowEffect;
    public bool isAbsorb;//主动吸取
    public bool isSkill;

    void Awake()
    {
        Self = transform;
        // Built once per component; Init resets it for each reuse.
        coinShapeEffect = new CoinShapeEffect(transform, this);
    }

    void OnEnable()
    {
        canBeMagnet = true;
        startMagnet = false;
        HasHit = false;
        character = PlayerControl.Instance.character;
        speed = 10;
        velocity = 0f;
    }
 
    public void Init()
    {
        // Turns back on the collider and the component that OnContackPlayer and DestroySelf
        // switched off.
        GetComponent<Collider>().enabled = true;
        enabled = true;
        coinShapeEffect.Reset();
    }

    void Update()
    {
        if (coinShapeEffect.Logic())
        {
            return;
        }
        if (startMagnet)
        {
            MagnetMove();
            return;
        }
        NormalMove();
    }

    void NormalMove()
    {
        if (character == null)
            character = PlayerControl.Instance.character;

        // canBeMagnet is cleared once flight starts, so the magnet check fires at most once per
        // enable.
        if (character.isMagnet && canBeMagnet)
        {

            if (playerTransform == null)
            {
                if (PlayerControl.Instance.character.skillCtrl.playerContainer.isHavePet && PlayerControl.Instance.character.skillCtrl.skillLauncher == SkillLauncher.PET)
                {
                    playerTransform = PlayerControl.Instance.character.skillCtrl.playerContainer.petModelCtrl.transform;

                }
                else
                    playerTransform = PlayerControl.Instance.transform;
            }

            if (Vector3.Distance(Self.position, playerTransform.position) < autoAbsortDistance)
            {

                startMagnet = true;
                canBeMagnet = false;
                GetComponent<Collider>().enabled = false;
                speed = PlayerControl.Instance.characterState.speed * 0.4f;
                // The distance is measured to half a unit above the player's transform, the point
                // MagnetMove homes on.
                distance = Vector3.Distance(transform.position, PlayerControl.Instance.trans.position + Vector3.up * 0.5f);
                speed = 60f;
                moveDirect = (playerTransform.position + Vector3.up * 0.5f - transform.position).normalized;
            }
        }
        else
            playerTransform = null;

        //主动吸取
        if (isAbsorb)
        {
            // Active absorb ignores the magnet; it measures to the player's transform without the
            // half-unit lift, and MagnetMove then shrinks this distance.
            distance = Vector3.Distance(Self.position, PlayerControl.Instance.trans.position);
            if (distance < autoAbsortDistance)
            {
                startMagnet = true;
                GetComponent<Collider>().enabled = false;
                speed = 60f;
            }
        }
    }

    void MagnetMove()
    {
        // Speed eases toward 250 units/s over about 0.5 s; e.g. at 100 units/s with a 0.02 s frame
        // the gap shrinks by 2 units, and the item is placed that far from the target along the
        // current line.
        speed = Mathf.SmoothDamp(speed, 250f, ref velocity, 0.5f);
        distance -= Time.deltaTime * speed;
        moveDirect = (PlayerControl.Instance.trans.position + Vector3.up * 0.5f - Self.position).normalized;

        Self.position = PlayerControl.Instance.trans.position+  Vector3.up * 0.5f - moveDirect * distance;

        if (distance < 1f)
        {
            OnContackPlayer();
        }
    }




    void OnTriggerEnter(Collider player)
    {
        // HasHit blocks a second grant if the trigger fires again before the object is pooled.
        if (player.CompareTag("Player") && !HasHit)
        {
            playerTransform =  player.transform;
            OnContackPlayer();
        }
    }

    public void OnContackPlayer()
    {
        // The collider goes off first, so no further trigger contact can start another grant.
        GetComponent<Collider>().enabled = false;
        startMagnet = false;
        canBeMagnet = false;
        HasHit = true;
        AddPickupData();
        DestroySelf();
    }


    void AddPickupData()
    {
        if (MusicManager.instance != null)
        {
            MusicManager.instance.PlayCoin();
        }

        for (int i = 0; i < pickupDatas.Length; i++)
        {
            GameDataManager.addVal(pickupDatas[i].type, pickupDatas[i].num);
            // In level mode, each entry's amount counts toward the GetPickup target for this
            // spawnID.
            if (GameControl.Instance.isLevelMode)
            {
                LevelModelManager.Instance.CompareTarget(LevelType.GetPickup, spawnID, pickupDatas[i].num);
            }
            if (pickupDatas[i].type == PickUpType.金币 && TutorialManager.Instance.IsTutorial == false)
                DynamicData.RunScore += pickupDatas[i].num;
        }


    }

    void DestroySelf()
    {
        if (particle != null && !QualityManager.isLow)
        {
            GameObject bubble = Instantiate(particle, transform.position, transform.rotation);
            bubble.transform.parent = playerTransform;
            Destroy(bubble, 1);
        }

        playerTransform = null;
        enabled = false;
        SpawnManager.Instance.AddObjectToPool(gameObject);
    }

    public void SetParabolaAttribute(SpawnGroupEffectType effectType, float startSpeed, float height,  float time, float shift, float forward)
    {
        this.effectType = effectType;
        this.startSpeed = startSpeed;
        this.height = height;
        this.time = time;
        this.shift = shift;
        this.forward = forward;
        // isShowEffect is set for every effect type except 原地生成.
        this.isShowEffect = effectType != SpawnGroupEffectType.原地生成;

        if (effectType == SpawnGroupEffectType.匀速下落)
        {
            transform.position += transform.up * height;
        }
        if (effectType == SpawnGroupEffectType.抛物线)
        {
            transform.position += transform.up * height + transform.forward * forward + transform.right * shift ;
            // A fall of height in time t from start speed v needs -height = v*t + g*t²/2, so g =
            // 2(-height - v*t)/t²; e.g. height 4, v 0, t 1 gives -8.
            gravity = (2 * (-height - startSpeed * time)) / (time * time);
        }
    }
}

/// <summary>
/// Serializable, so Unity saves and edits pickup entries in the inspector.
/// </summary>
[Serializable]
public class PickupData
{
    public int num;
    public PickUpType type = PickUpType.金币;
}
