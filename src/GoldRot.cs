/*
 * Spins the object about axis while it is visible. Speed rises by Acc each frame, and becoming
 * visible resets the speed; ReSet sets a new axis.
 */
using UnityEngine;

public class GoldRot : MonoBehaviour {
    Transform Self;
    public float Speed = 200f;
    public float Acc = 10f;
    float speed;
    [HideInInspector]
    public Vector3 axis;
	// Use this for initialization
	void Start () {
        Self = transform;
        speed = Speed;
        axis = Vector3.forward;
	}

    public void ReSet(Vector3 dir)
    {
        speed = Speed;
        axis = dir;
    }
	
	// Update is called once per frame
	void Update () {
        speed += Acc;
        Self.Rotate(axis * Time.deltaTime * speed * 2, Space.Self);
	}

    void OnBecameVisible()
    {
        this.enabled = true;

        speed = Speed;
    }

    void OnBecameInvisible()
    {
        // Disabling the component stops Update, so off-screen objects do not spin.
        this.enabled = false;
    }
}
