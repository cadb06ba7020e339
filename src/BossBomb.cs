/*
 * Bobs the bomb vertically by sampling WaterClip at the current time offset by its world x plus z,
 * so bombs in different places are out of phase, at 0.3 times the curve value around the starting
 * height. Any trigger contact spawns the explosion one unit above the bomb and destroys it.
 * GetCurve builds a ping-pong curve from sine keys.
 */
using UnityEngine;

/// <summary>
/// 校长扔出的炸弹
/// </summary>
public class BossBomb : MonoBehaviour {

    private Transform Self;

    public AnimationCurve WaterClip;

    private bool HasHit;

	// Use this for initialization
    int l ;
	void Start () 
    {
        Self = transform;
        startPos = Self.position; 
	}
    Vector3 startPos;
    public GameObject explosion;
	// Update is called once per frame
	void Update () 
    {
        Self.localPosition = new Vector3(Self.localPosition.x,WaterClip.Evaluate(Time.time+ (Self.position.z+Self.position.x))*0.3f+startPos.y,Self.localPosition.z);
	}

    Keyframe[] keys;
    [ContextMenu("GetCurve")]
    void GetCurve()
    {
        keys = new Keyframe[5];
        for (int i = 0; i < keys.Length; i++)
        keys[i] = new Keyframe(i*0.25f,Mathf.Sin(Mathf.PI*0.5f*i)*0.5f);
        WaterClip = new AnimationCurve(keys);
        WaterClip.preWrapMode = WrapMode.PingPong;
        WaterClip.postWrapMode = WrapMode.PingPong;
        WaterClip.RemoveKey(2);

    }





    void OnTriggerEnter(Collider other)
    {
        // The explosion is not parented or destroyed here, so it outlives the bomb.
        Instantiate(explosion, Self.position +Vector3.up*1, Quaternion.identity);
        Destroy(gameObject);
    }
}
