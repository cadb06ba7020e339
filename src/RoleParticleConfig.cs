/*
 * Serializable settings for one role effect: prefab, parent transform, time, scale and a follow
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class RoleParticleConfig
{
    public GameObject effect_p;
    public Transform parent_t;
    public float time;
    public float scale = 1f;
    public bool isFollow = false;

}
