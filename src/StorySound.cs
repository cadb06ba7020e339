/*
 * Serializable pairing of a numeric sound id with its audio clip.
 */
using UnityEngine;

[System.Serializable]
public class StorySound
{
	public int soundId;
	public AudioClip sound;

}
