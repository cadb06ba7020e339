/*
 * Holds the spawn type, id, show rate and duration that spawned items inherit.
 */
using UnityEngine;

public class SpawnBase : MonoBehaviour
{
    [HideInInspector]
    public SpawnType type;
    public int spawnID = 1;
    public float showRate = 1;
    public float duration = 0;
}
