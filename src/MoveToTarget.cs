/*
 * Throws an object to a point along a ballistic arc. MoveTo sets a flat heading, solves the
 * initial vertical speed and the flight time, turns off the collider and schedules destruction
 * after destroyTime. Update then runs Bounce each frame until the flight time is used up. It snaps
 * onto the target when one step would pass it and turns the collider back on at landing.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour
{

    public float gravity = 120f;
    private float bounceSpeedY = 15;

    public float speed = 50;
    public float destroyTime = 3;

    private Vector3 target;
    private float moveTime = 0;
    private bool isMove = false;
    private float time = 0;
    private Transform Self;
    private Vector3 moveDir;
    private Vector3 bounceDiretion;

    public void Awake()
    {
        Self = transform;
    }
    /// <summary>
    /// 强制移动到目标点
    /// </summary>
    /// <param name="pos"></param>
    public void MoveTo(Vector3 pos)
    {
        target = pos;
        bounceDiretion = target - Self.position;
        bounceDiretion.y = 0;
        bounceDiretion = bounceDiretion.normalized;
        isMove = true;
        bounceSpeedY = GetBounceSpeedY(Self.position, target, speed, gravity);
        HowinLog.Log("bounceSpeedY:" + bounceSpeedY);
        GetComponent<Collider>().enabled = false;
        Destroy(gameObject, destroyTime);
    }

    public void Update()
    {
        if (isMove && time < moveTime)
        {
            time += Time.deltaTime;
            Bounce();
            if (time >= moveTime)
            {
                GetComponent<Collider>().enabled = true;
            }
        }
    }

    public void Bounce()
    {
        bounceSpeedY -= gravity * Time.deltaTime;

        moveDir = bounceDiretion * speed;
        moveDir.y += bounceSpeedY;
        if ((target - Self.position).sqrMagnitude < (moveDir* Time.deltaTime).sqrMagnitude)
        {
            Self.position = target;
            GetComponent<Collider>().enabled = true;
        }
        else
        {
            Self.Translate(moveDir * Time.deltaTime, Space.World);
        }
    }


    private float GetBounceSpeedY(Vector3 start, Vector3 target, float speed, float gravity)
    {
        if (speed > 5)
        {
            // Flight time is the start-to-target offset projected on the flat heading, divided by
            // speed; e.g. 20 flat units at speed 50 gives 0.4 s, and with gravity 120 and equal
            // heights the vertical speed is 120*0.4*0.5 = 24.
            moveTime = Vector3.Dot(target - start, (new Vector3(target.x, 0, target.z) - new Vector3(start.x, 0, start.z)).normalized) / speed;
            float deltaY = target.y - start.y;
            return gravity * moveTime * 0.5f + deltaY / moveTime;
        }
        return 0;
    }
}
