/*
 * Spreads each cross part from its parent's origin toward its target offset by a variable amount
 * every frame, and switches all cross images between two colors.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrossItem : MonoBehaviour {

	public List<Transform> crossPart;
    public List<Image> crosses;
    public List<Vector3> targetPosiTion;

    public float disPercent = 0f;
    public int disScale = 10;

    public Color freshColor = Color.red;
    public Color normalColor = Color.green;
    void Update () {
		for (int i = 0; i < crossPart.Count; i++) {
			// The lists are parallel, so targetPosiTion needs an entry per part; target (1,0,0)
			// with disPercent 0.5 and disScale 10 places the part at (5,0,0).
			crossPart[i].localPosition = targetPosiTion[i] * disPercent*disScale;
		}
	}
	public void SetColor(bool fresh){
		for (int i = 0; i < crosses.Count; i++) {
			if (fresh) {
				crosses[i].color = freshColor;
			}else{
				crosses[i].color = normalColor;
			}
		}
	}
}
