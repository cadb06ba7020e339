/*
 * Ends the tutorial the first time any collider enters this trigger after each enable.
 */
using UnityEngine;

public class TutorialEnd : MonoBehaviour {

    private bool isTriggered;
    void OnEnable() {
        isTriggered = false;
    }

    void OnTriggerEnter(Collider other) {
        if (!this.isTriggered) {
            this.isTriggered = true;
            TutorialManager.Instance.EndTutorial();
        }
    }
}
