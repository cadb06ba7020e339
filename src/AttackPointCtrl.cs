/*
 * Runs a destructible target that always faces the main camera, shakes when hit, hides edge rings
 * as its health falls and blends edge tint colors over time. Init has to be called first, because
 * it sets the destroy callback, the base scale, the transform to follow, the health and the effect
 * scale rate. OnBulletHurt takes damage, and at zero or below it plays the break sound, reports
 * the kill to GameControl and the callback, spawns a destroy effect and destroys the object. Each
 * frame, Update rescales the particles and the hit box when the followed transform's scale
 * changes.
 */
using UnityEngine;

[System.Serializable]
public class EdgeColor
{
    /// <summary>
    /// The colors are stepped through over changeColorTime and written to the renderer's first
    /// material as _TintColor.
    /// </summary>
    public Color[] colors;
    public Renderer renderer;
}

/// <summary>
/// 攻击点
/// </summary>
public class AttackPointCtrl : MonoBehaviour {
    //开始的声音
    public AudioClip startAudio;

    //血量
    public float Health = 2;
    private float curHealth;

    //摄像机
    private Camera cam;
    //物体本身的 Transform 
    private Transform self;
    //回调函数
    private OnAttackPointDestroy callBack;
    //摧毁特效
    public GameObject destroyEffect;
    [HowinInspectorLabel("摧毁特效不缩放")]
    public bool DontScaleDestroyEffect;
    //动画
    public Animator animator;
    //完美的缩放
    private float oriScale;
    //动态设定缩放的父节点
    private Transform followScaleTrans;

    /// <summary>
    /// The followed scale at the last rescale, starting at oriScale, so that small changes can be
    /// ignored.
    /// </summary>
    private float lastScale;
    //所有的粒子
    private ParticleSystem[] pSList;

    /// <summary>
    /// Original particle start sizes, index-aligned with pSList, so that rescaling multiplies the
    /// originals instead of compounding.
    /// </summary>
    private float[] psStartSizeList;

    //攻击的 碰撞框
    private BoxCollider boxCol;
    //攻击的 碰撞框  完美的 size值
    private Vector3 oriboxColSize;  
    //被击打后开始抖动
    private float shakeTimer = 0;
    //击打音效
    [HowinInspectorLabel("被击打音效")]
    public AudioClip hitAudio;
    [HowinInspectorLabel("击打震动幅度")]
    public float shakeIntensity;
    [HowinInspectorLabel("击打震动时长")]
    public float shakeTime;
    //打破的音效
    [HowinInspectorLabel("打破音效")]
    public AudioClip breakAudio;
    //播放击打音效的 AudioSource  应该是靠近玩家的 AudioSource
    public AudioSource audioSource;
    //光圈
    public GameObject[] edges = new GameObject[3];
    //显示的物体
    public GameObject ModelObj;
    public EdgeColor[] edgeColors;

    void Awake()
    {
        
        self = transform;
        pSList = GetComponentsInChildren<ParticleSystem>();
        psStartSizeList = new float[pSList.Length];

        for (int i = 0; i < pSList.Length; i++)
        {
            psStartSizeList[i] = pSList[i].startSize;
        }

        boxCol = this.GetComponentInChildren<BoxCollider>();
        // A BoxCollider is needed in the children; its unscaled size is kept as the base for
        // FixScale.
        oriboxColSize = boxCol.size;

        shakeTimer = 0;
    }

    public void OnEnable()
    {
        if (audioSource != null)
            audioSource.PlayOneShot(startAudio);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="callBack"></param>
    /// <param name="oriScale">点本身的  缩放大小，只缩放为此值的整数倍 一般为1  有1.2的攻击点</param>
    /// <param name="followScaleTr">要跟随缩放的物体Transform</param>
    public void Init(OnAttackPointDestroy callBack,float oriScale,Transform followScaleTr)
    {
        this.callBack = callBack;
        this.oriScale = oriScale;
        followScaleTrans = followScaleTr;
        lastScale = oriScale;
        curHealth = Health;
        Timer = 0;
        // The ratio of the followed scale to the base scale; a lossyScale.x of 2.4 with oriScale
        // 1.2 gives 2.
        curRate = followScaleTrans.lossyScale.x / oriScale;
    }

    /// <summary>
    /// 受到子弹伤害
    /// </summary>
    /// <param name="damage"></param>
    public void OnBulletHurt(float damage)
    {
        if (curHealth > 0)
        {
            curHealth -= damage;

            animator.SetTrigger("HurtTrigger");
            
            if (audioSource != null)
                audioSource.PlayOneShot(hitAudio);
            // Each hit restarts the shake for the full shakeTime.
            shakeTimer = shakeTime;
            
            for (int i = 0; i < edges.Length; i++)
            {
                // With Health 2 and 3 edges the limits are 0, 0.667 and 1.333, so edge 2 hides
                // below 1.333, edge 1 below 0.667, and edge 0 only once health goes negative.
                if (curHealth < Health* (1.0f/edges.Length) * i && edges[i] != null && edges[i].activeSelf)
                {
                    edges[i].SetActive(false);
                }
            }
            // The outer curHealth > 0 check means this death branch runs once, even if more
            // bullets hit during the delayed destroy.
            if (curHealth <= 0)
            {
                if (audioSource != null)
                    audioSource.PlayOneShot(breakAudio);
                animator.SetTrigger("DeadTrigger");

                GameControl.OnEnemyKilled(transform.position);
                if (callBack != null)
                    callBack();
                if (destroyEffect != null)
                {
                    GameObject goEffect = Instantiate(destroyEffect, transform.position, transform.rotation) as GameObject;
                    goEffect.transform.parent = transform.parent;
                    if (!DontScaleDestroyEffect)
                        FixPS(goEffect);
                    Destroy(goEffect,1);
                }
                if (breakAudio != null)
                {
                   
                    if (ModelObj != null)
                        ModelObj.SetActive(false);
                    // Hiding the model makes the point look gone at once, while the object stays
                    // until the break clip's length has passed.
                    Destroy(this.gameObject, breakAudio.length);
                }
                else
                    Destroy(this.gameObject);
            }
        }
    }

    private void FixPS(GameObject effect)
    {
        effectPsList = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < effectPsList.Length; i++)
        {
            // The destroy effect's particles are scaled by the same rate as the point itself.
            effectPsList[i].startSize *= curRate;
        }
    }

    float Timer = 0;
    public float changeColorTime;
    ParticleSystem[] effectPsList;
    float curRate ;
    public void Update()
    {
        if (cam == null && Camera.main != null)
            cam = Camera.main;

        if (cam == null)
            return;
        Timer += Time.deltaTime;
        
        ChangeEdgeColor();

        // Points the object's forward axis at the camera, so the target always faces the player.
        self.rotation = Quaternion.LookRotation(cam.transform.position - transform.position);

        //抖动
        if (shakeTimer > 0)
        {
            shakeTimer -= Time.deltaTime;

            // The shake offsets the local position by up to ±shakeIntensity on each axis, and at
            // rest the point sits at its parent's origin.
            self.localPosition = new Vector3(Random.Range(-shakeIntensity, shakeIntensity), Random.Range(-shakeIntensity, shakeIntensity), Random.Range(-shakeIntensity, shakeIntensity));
        }
        else
            self.localPosition = Vector3.zero;

        if (followScaleTrans != null)
        {
            // Differences of 0.1 or less are ignored; with oriScale 1 a followed scale of 1.05
            // causes no rescale, while 2 rescales by 2.
            if (Mathf.Abs(followScaleTrans.lossyScale.x-lastScale)>0.1f)
            {
                 curRate= followScaleTrans.lossyScale.x / oriScale;

                FixScale(followScaleTrans.lossyScale.x / oriScale);
                lastScale = followScaleTrans.lossyScale.x;
                // Turning the object off and on runs OnEnable again, which plays startAudio once
                // more.
                gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
        }

	}

    private float curColorTime;
    private int edgeColorIndex;
    private float perColorTime;
    void ChangeEdgeColor()
    {
        if (edgeColors != null && edgeColors.Length > 0)
        {
            // Timer is only reset in Init, so once it passes changeColorTime the color index
            // clamps to the last color and stays there.
            curColorTime = Timer / changeColorTime;

            for (int i = 0; i < edgeColors.Length; i++)
            {
                if (edgeColors[i].renderer != null)
                {
                    perColorTime = changeColorTime / edgeColors[i].colors.Length;
                    // For changeColorTime 3 and 4 colors each step lasts 0.75; at Timer 1.0 the
                    // index is 1 and the tint blends colors 1 to 2 with t = 0.333.
                    edgeColorIndex = (int)(curColorTime * edgeColors[i].colors.Length);
                    if (edgeColorIndex > edgeColors[i].colors.Length - 1)
                    {
                        edgeColorIndex = edgeColors[i].colors.Length - 1;
                    }
                    if (edgeColorIndex == edgeColors[i].colors.Length - 1)
                        edgeColors[i].renderer.materials[0].SetColor("_TintColor", edgeColors[i].colors[edgeColorIndex]);
                    else
                    {
                        edgeColors[i].renderer.materials[0].SetColor("_TintColor", Color.Lerp(edgeColors[i].colors[edgeColorIndex], edgeColors[i].colors[edgeColorIndex + 1], (Timer - perColorTime * edgeColorIndex) / perColorTime));
                    }
                }
            }
        }
    }
    //以缩放值的变化动态缩放
    private void FixScale(float rate)
    {
        for (int i = 0; i < pSList.Length; i++)
        {
            pSList[i].startSize = psStartSizeList[i] * rate;
        }
        // The hit box scales with the particles, so the area that can be hit matches the visible
        // size.
        boxCol.size = oriboxColSize * rate;
    }

    public delegate void OnAttackPointDestroy();
}
