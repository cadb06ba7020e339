/*
 * Update keeps the object on the player and destroys it after delay plus lifeTime seconds. Only in
 * between does OnTriggerEnter turn off colliders tagged Obstacle.
 */
using UnityEngine;

/// <summary>
/// 清除障碍：跟着玩家，延迟后把碰到的障碍物（tag "Obstacle"）清掉，到时自毁
/// </summary>
public class CleanObstacleItem : MonoBehaviour
{
    public float delay = 0f;
    public float lifeTime = 2.5f;

    private float timer;

    public void Init(float delay, float lifeTime)
    {
        this.delay = delay;
        this.lifeTime = lifeTime;
        timer = 0f;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (PlayerControl.Instance != null)
        {
            transform.position = PlayerControl.Instance.trans.position;
        }
        // For example, a delay of 0.5 and a lifeTime of 2.5 destroy the object after just over 3
        // seconds.
        if (timer > delay + lifeTime)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (timer >= delay && other.CompareTag("Obstacle"))
        {
            // The obstacle is deactivated, not destroyed.
            other.gameObject.SetActive(false);
        }
    }
}
