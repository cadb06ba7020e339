/*
 * Drives an enemy that leaps from the water once the player's boat comes near, then can be knocked
 * away by a tap. Update first waits until the boat is within gap, then starts playAnim, which
 * plays the jump clip, sets showCross and loops an idle clip. A tap whose ray hits this object
 * plays the death clip, adds 50 to the run score, reports the kill, and flies the child along an
 * arc for two seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 正常状态下的进攻形式
/// </summary>
public class TapAttack : MonoBehaviour {
    private Camera Cam;
    public Animation ani;
    private bool isJump;
    private Transform boat;

    public Transform child;
	
	public float upSpeed = 0.4f;
	public float gravity = 1f;
	public float flySpeed = 40f;

    //船与怪物的距离
	public float gap;
    //判断飞机是否开始操作
    private float flyTime;
    private bool fly = false;

    public AnimationClip JumpFromWater;

    public bool showCross = false;
    private float dis;
    void Start() {
        Cam = CameraFollow.Instance.gameObject.GetComponent<Camera>();
        if (GameControl.Instance != null)
            boat = PlayerControl.Instance.trans;
    }
    void OnEnable() {
        isJump = false;
        fly = false;
        flyTime = 0;
        showCross = false;
        // Rewinding, sampling and stopping poses the model on the jump clip's first frame without
        // playing it.
        ani.GetComponent<Animation>()[JumpFromWater.name].time = 0;
        ani.Play(JumpFromWater.name);
        ani.Sample();
        ani.Stop();
    }

    void OnDisable() {
        // Puts the child back at its rest pose, so the next enable starts from there.
        child.localPosition = new Vector3(1.831609f, -1.529627f, -1.661295f);
    }


    IEnumerator playAnim() {
        ani.Play("JumpFromWater");
        yield return new WaitForSeconds(ani.GetComponent<Animation>()["JumpFromWater"].length);
        showCross = true;
        ani.Play("AwaitLocal");
        ani.wrapMode = WrapMode.Loop;
	}
	
	void Update () {
        if (!isJump) {
            // Squared distances avoid a square root. With gap 10, the jump starts once
            // sqrMagnitude drops below 100.
            dis = (transform.position - boat.position).sqrMagnitude;
            if (dis < (gap * gap)) {
                isJump = true;
                StartCoroutine("playAnim");
            }
        }
        if (isJump && !fly && (Input.GetMouseButtonDown(0) || Input.touchCount > 1)) {
            // The ray is always cast from the mouse position, also when the input is a
            // multi-touch.
            Ray ray = Cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 100)) {
                if (hit.transform == transform) {
                    ani.Play("DeadFly");
                    fly = true;//飞机开始移动，不可再次进行操作
                    DynamicData.RunScore += 50;
                    GameControl.OnEnemyKilled(transform.position);
                }
            }
        }
        if (fly) {
            flyTime += Time.deltaTime;
			// The vertical term is upSpeed minus flyTime times gravity. With the defaults it turns
			// downward after 0.4 s, so the child rises and then falls.
			child.Translate((child.InverseTransformDirection(-transform.forward).normalized +Vector3.up*upSpeed+Vector3.down*flyTime*gravity) *  Time.deltaTime * flySpeed);
            child.RotateAroundLocal(Vector3.zero, 20f * Time.deltaTime);
            if (flyTime > 2) {
                fly = false;
            }
        }
	}

    void OnBecameVisible() {
        // Update only runs while a renderer on this object is on screen.
        enabled = true;
    }
    void OnBecameInvisible() {
        enabled = false;
    }
}
