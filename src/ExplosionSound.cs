/*
 * On wake, checks for a music manager with music switched on.
 */
using UnityEngine;

public class ExplosionSound : MonoBehaviour
{
    void Awake()
    {
        if (MusicManager.instance != null && MusicManager.instance.IsMusicOn)
        {
        }
    }

}
