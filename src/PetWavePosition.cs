/*
 * Bobs this object along local Y by sin(time/timeScale)×positionScale and pins X and Z to zero.
 * One cycle lasts 2π×timeScale seconds, so timeScale must not be zero.
 */
using UnityEngine;

public class PetWavePosition : MonoBehaviour
{
    public float timeScale = 1;
    public float positionScale = 1;
    private Transform self;

	void Start ()
    {
        self = transform;
	}

    void Update()
    {
        float value = Mathf.Sin(Time.time);
        self.localPosition = new Vector3(0, Mathf.Sin(Time.time / timeScale) * positionScale, 0);
    }
}
