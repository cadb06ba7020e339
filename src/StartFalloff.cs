/*
 * When a collider enters this trigger, either runs SlowTime, which dips Time.timeScale and then
 * raises it, or restores a time scale of 1 and stops the camera speed effect.
 */
using System.Collections;
using UnityEngine;

public class StartFalloff : MonoBehaviour {

    private float upTime;

    public bool isFalloff = true;

    public float speed = 1.2f;

    void OnTriggerEnter(Collider other) {
        if (isFalloff) {
            StartCoroutine("SlowTime");
        }
        else {
            Time.timeScale = 1.0f;
            CameraEffects.Instance.StopSpeedEffect();
        }
    }

    IEnumerator SlowTime() {
        for (upTime = 0; upTime < 1; upTime += 0.05f) {
            // About 20 steps of 0.025 take roughly 0.5 off the time scale. The waits here are
            // scaled time, so they stretch as time slows.
            Time.timeScale -= 0.025f;
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.3f);
        for (upTime = 0; upTime < 1; upTime += 0.02f) {
            // About 50 steps of 0.05 add roughly 2.5.
            Time.timeScale += 0.05f;
            yield return new WaitForSeconds(0.015f);
        }

    }
}
