/*
 * Shows the tutorial gesture with its click target on the first trigger entry after each enable;
 * any collider counts.
 */
using UnityEngine;

public class TutorialShow : MonoBehaviour {
    public Gesture gesture = Gesture.点击;
    public GameObject clickTarget;  
    [HideInInspector]
    public bool isTriggered;    
    void OnEnable() {
        isTriggered = false;
    }

    void OnTriggerEnter(Collider other) {
        if (!this.isTriggered) {
            this.isTriggered = true;
            TutorialManager.Instance.ShowTutorial(gesture, clickTarget);
        }
    }
}
