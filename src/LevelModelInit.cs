/*
 * MonoBehaviour whose Start and Update bodies are empty, so it adds no behaviour.
 */
using UnityEngine;

public class LevelModelInit : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
}
