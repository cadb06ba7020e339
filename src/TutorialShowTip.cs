/*
 * Shows textString as a tutorial tip for showTime seconds on the first trigger entry by any
 * collider after each enable.
 */
using UnityEngine;

public class TutorialShowTip : MonoBehaviour {
    public float showTime = 2f;
    public string textString;
    [HideInInspector]
    public bool isTriggered;
    void OnEnable() {
        isTriggered = false;
    }

    void OnTriggerEnter(Collider other) {
        if (!this.isTriggered) {
            this.isTriggered = true;
            TutorialManager.Instance.ShowTutorialTip(this.textString, this.showTime);
        }
    }
}
