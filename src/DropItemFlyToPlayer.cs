/*
 * Animates a dropped item in three phases, all run from FixedUpdate. After Init it waits DelayTime
 * with its children hidden. It then shows them and pops out toward a random point above and in
 * front of the player. Last, it flies to a spot above the player along a curved arc that is
 * rebuilt every step. On arrival it plays an optional effect; a special item is then destroyed,
 * and any other item plays the coin sound, starts the collect UI and goes back to the spawn pool.
 */
using UnityEngine;

public class DropItemFlyToPlayer : MonoBehaviour
{
    private float timer = 0;
    public float flySpeed = 1;
    public float flyAcc = 1;
    private float DelayTime;
    private Transform self;
    public GameObject getEffect;
    public float bounceSpeed = 10;
    private bool isSpecial = false;


    private  State state;

    private Vector3 bounceTarget;
    private Vector3 bounceDir;
    private Vector3 localScale;
    private Vector3 bounceCenter;
    private Vector3 bounceStart;
    private Vector3 bounceEnd;

    /// <summary>
    /// Slerp fraction per second; starts at flySpeed in Init and grows by flyAcc per second during
    /// flight.
    /// </summary>
    private float flyForce;
    private int itemId;
    private Transform playerTrans;
    private float angle;//抛物线角度
    private Rigidbody rigid;
    private bool left;//判断抛出方向是偏左还是偏右    
    private float distance;
    private float curDis;
    /// <summary>
    /// Roll of the arc about the item-to-target axis: used as-is for items thrown left and negated
    /// for items thrown right, so the two sides curve opposite ways.
    /// </summary>
    public float Angle;
    private Vector3 tempv;
    public enum State
    {
        无,
        等待,
        蹦出来,
        飞向玩家
    }

    void Awake()
    {
        self = transform;
        rigid = GetComponent<Rigidbody>();
        foreach (Transform sun in self)
        {
            sun.gameObject.SetActive(false);
        }

        state = State.无;
        isSpecial = false;
        // Caches the player transform once, so PlayerControl.Instance must exist when this object
        // wakes.
        playerTrans = PlayerControl.Instance.trans;
    }

    public void Init(float delayTime, float bounceLength, bool isSpecial = false, int id = 0)
    {
        this.itemId = id;
        self = transform;
        foreach (Transform sun in self)
        {
            sun.gameObject.SetActive(false);
        }
        DelayTime = delayTime;
        timer = 0;
        state = State.等待;

        // The pop direction is built from the player's axes: X in [-1,1] to the side, Y in [0.1,1]
        // upward, Z in [0.2,0.6] forward, so it always goes up and forward; e.g. (0.5,0.5,0.4) is
        // normalized and then scaled by bounceLength.
        float dirPoint_X = UnityEngine.Random.Range(-1.0f, 1.0f);
        float dirPoint_Y = UnityEngine.Random.Range(0.1f, 1.0f);
        float dirPoint_Z = UnityEngine.Random.Range(0.2f, 0.6f);

        left = dirPoint_X >= 0 ? false : true;
        bounceDir = playerTrans.up * dirPoint_Y + playerTrans.right * dirPoint_X + playerTrans.forward * dirPoint_Z;
        bounceDir = bounceDir.normalized;
        bounceTarget = self.position + bounceDir * bounceLength;
        localScale = new Vector3(0.1f, 0.1f, 0.1f);
        this.isSpecial = isSpecial;
        flyForce = flySpeed;
    }

    void FixedUpdate()
    {
        switch (state)
        {
            case State.等待:
                // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
                timer += Time.deltaTime;
                if (timer > DelayTime)
                {
                    state = State.蹦出来;
                    timer = 0;
                    foreach (Transform sun in self)
                    {
                        sun.gameObject.SetActive(true);
                    }
                }
                break;
            case State.蹦出来:
                timer += Time.deltaTime;
                // timer is the maximum step here and grows each step, so the pop speeds up: after
                // 0.1 s the item moves up to 0.1 units per step.
                self.position = Vector3.MoveTowards(self.position, bounceTarget, timer);
                if (Vector3.Distance(self.position, bounceTarget) < 0.2f)
                {
                    state = State.飞向玩家;
                    timer = 0;
                    angle = Angle;
                    if (!left)
                    {
                        angle = -angle;
                    }
                    bounceTarget = playerTrans.position + playerTrans.up * 1.5f + playerTrans.forward * 0.5f;
                    distance = Vector3.Distance(self.position, bounceTarget);
                }
                break;

            case State.飞向玩家:
                // DelayTime still holds its Init value, so the item pauses that long again at the
                // pop point before it starts flying.
                if (DelayTime > 0)
                {
                    DelayTime -= Time.deltaTime;
                    return;
                }
                // timer becomes this step's slerp fraction along the remaining arc; e.g. a 0.02 s
                // step at flyForce 5 covers 10% of it.
                timer = Time.deltaTime * flyForce;
                flyForce += flyAcc * Time.deltaTime;
                curDis = Vector3.Distance(self.position, bounceTarget);
                UpdateBouceTarget(); 
                DoBounceMove();
                
                // curDis is measured before this step's move, so arrival is checked against the
                // gap at the start of the step.
                if (curDis < 0.5f)
                {
                    MoveEnd();
                }
                break;
        }
    }


    private void DoBounceMove()
    {
        // Slerp blends both the direction and the length of the two center-relative vectors;
        // adding the center back gives a world point on the arc.
        self.position = Vector3.Slerp(bounceStart, bounceEnd, timer);
        self.position += bounceCenter;
    }

    //移动结束
    void MoveEnd()
    {
        if (getEffect != null && !QualityManager.isLow)
        {
            GameObject bubble = Instantiate(getEffect, transform.position, Quaternion.identity);
            Destroy(bubble, 1);
        }
        // Special items are destroyed; all others are pooled for reuse, which is why Init resets
        // the timer, the state and the children.
        if (isSpecial)
        {
            Destroy(gameObject);

        }
        else
        {
            if (MusicManager.instance != null)
            {
                MusicManager.instance.PlayCoin();
            }
            if (LTUIInterface.instance != null)
                LTUIInterface.instance.ShowCollectCoinAni(itemId);
            SpawnManager.Instance.AddObjectToPool(gameObject);

        }
    }



    /// <summary>
    /// Rebuilds the arc from the current position to the moving target on every step. The center is
    /// the midpoint, pushed 10 units along the player's down vector after that vector is tilted
    /// relative to the path and rolled by angle around it.
    /// </summary>
    public void UpdateBouceTarget()
    {
        bounceTarget = playerTrans.position + playerTrans.up * 1.5f + playerTrans.forward * 0.5f;
        bounceCenter = (bounceTarget + self.position) * 0.5f;//轨迹平面，以两端的中点为原点

        Vector3 dir = (self.position - bounceTarget).normalized;
        tempv = Vector3.Cross(-playerTrans.up, dir);  //找到垂直于两个方向的法线,绕着此向量旋转可以改变轨迹坡度，绕着向量的负方向得到的结果一样
        Quaternion q;
        float downDot = Vector3.Dot(-playerTrans.up, dir);
        // Worked values: downDot 0.5 gives 30, then -60; downDot -0.5 gives -30, corrected to 120,
        // then 30.
        float tiltAngle = Mathf.Asin(downDot) * Mathf.Rad2Deg;//根据向量值求角度值
        if (tiltAngle < 0)
            tiltAngle = 90f - tiltAngle;//大于90度的修正
        tiltAngle = tiltAngle - 90.0f;
        q = Quaternion.AngleAxis(tiltAngle, tempv); //根据法线方向和修正角度求四元数
        tempv = (q * -playerTrans.up).normalized;//沿着|球心->目标点的方向|移动
       
        q = Quaternion.AngleAxis(angle, dir);
        tempv = (q * tempv).normalized;//将向量围绕着|起点->目标点|的轴，旋转特定的角度
        bounceCenter += tempv * 10f;//增加一个偏移，做成向下弯的弧形
        bounceStart = self.position - bounceCenter; //初始位置实际的圆形
        bounceEnd = bounceTarget - bounceCenter; //目标位置实际的圆形
    }

    void OnDrawGizmos()
    {
        // Drawn only in play mode, because self is set in Awake.
        if(Application.isPlaying == false)
        return;
        Gizmos.DrawLine(self.position, bounceTarget);
        Gizmos.DrawLine(self.position, bounceCenter);
        Gizmos.DrawLine(bounceTarget, bounceCenter);
    }
}
