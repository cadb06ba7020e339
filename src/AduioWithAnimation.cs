/*
 * Starts a legacy Animation clip at a random point in its length on enable, then, on each frame
 * while the game is running, plays the attached AudioSource once per loop after the clip's
 * normalized time passes playAudioTime and music is on. Visibility callbacks turn the component on
 * and off, so this only happens while its renderer is on screen.
 */
using UnityEngine;


public class AduioWithAnimation : MonoBehaviour
{

    public Animation animation;
    public AnimationClip ani;
    public float playAudioTime=0.1f;
    private bool isPlay=false;
   
    void OnEnable()
    {
        if(MusicManager.instance!=null)
        this.enabled = MusicManager.instance.IsMusicOn;
        animation[ani.name].time = Random.Range(0, 100) / 100f * animation[ani.name].length;

        animation.Play(ani.name);
    }

   
	void Update () {
        if (Master.GameState != GameState.Running)
            return;
        if (!isPlay &&  animation[ani.name].normalizedTime > playAudioTime)
        {
            isPlay = true;
            if(MusicManager.instance!=null&&MusicManager.instance.IsMusicOn)
            GetComponent<AudioSource>().Play();
        }
        if (isPlay && animation[ani.name].normalizedTime > 1)
        {
            // Wrapping normalizedTime back into 0..1 lets the sound play again on the next loop.
            animation[ani.name].normalizedTime=animation[ani.name].normalizedTime % 1;
            isPlay = false;
        }
	}

    void OnBecameVisible()
    {
        this.enabled = true;
    }
    void OnBecameInvisible()
    {
        this.enabled = false;
    }
}
