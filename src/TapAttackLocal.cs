/*
 * A version of the tap-to-knock-away enemy with no distance trigger or score: it loops an idle
 * clip from Start. A tap that hits this object plays the death clip, notifies the tutorial when
 * one is active, and flies the child along the same two-second arc.
 */
using UnityEngine;

/// <summary>
/// 正常状态下的进攻形式
/// </summary>
public class TapAttackLocal : MonoBehaviour {
    private Camera Cam;
    public Animation ani;

    public Transform child;

    public float upSpeed = 0.4f;
    public float gravity = 1f;
    public float flySpeed = 40f;
    //判断飞机是否开始操作
    private float flyTime;
    private bool fly = false;
    void Awake() {
    }
	// Use this for initialization
	void Start () {
        Cam = Camera.main;
        ani.Play("AwaitJump");
        ani.wrapMode = WrapMode.Loop;
	}
    void OnEnable() {
        fly = false;
        flyTime = 0;
    }

    void OnDisable() {
        child.localPosition = Vector3.zero;
    }

    void Update () {
        // Any tap is tested while the child is not flying, with a ray reach of 1000.
        if ((Input.GetMouseButtonDown(0) || Input.touchCount > 1) && !fly) {
            Ray ray = Cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 1000)) {
                if (hit.transform == transform) {
                    ani.Play("DeadFly");
                    fly = true;//飞机开始移动，不可再次进行操作
                    DortanorLog.Log("Be Attack!!!");
                    if (TutorialManager.Instance.IsTutorial) {
                        TutorialManager.Instance.InputCorrect();
                    }
                }
            }
            else {
                // Logged only when the ray hits nothing. Hitting another object logs nothing.
                DortanorLog.Log("Miss!!!");
            }
        }
        if (fly) {
            flyTime += Time.deltaTime;
			// Same arc as the scoring version: rising for upSpeed/gravity seconds, then falling
			// faster each frame.
			child.Translate((child.InverseTransformDirection(-transform.forward).normalized +Vector3.up*upSpeed+ Vector3.down * flyTime * gravity) * Time.deltaTime*flySpeed);
            child.RotateAroundLocal(Vector3.zero, 20f * Time.deltaTime);
            if (flyTime > 2) {
                fly = false;
            }
        }
	}

    void OnBecameVisible() {
        enabled = true;
    }
    void OnBecameInvisible() {
        enabled = false;
    }
}
