/*
 * Scrolls every object in bac down by BacMoveSpeed units per second and recycles each one that
 * reaches YPositionForMoveTop, so the set loops endlessly.
 */
using UnityEngine;

public class BacLoop : MonoBehaviour {

	public GameObject[] bac;
	public float BacMoveSpeed = 1f;
	public float YPositionForMoveTop = -497f;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < bac.Length; i++) {
			bac[i].transform.Translate(new Vector3(0,-BacMoveSpeed* Time.deltaTime,0),Space.Self);
			if(bac[i].transform.localPosition.y<= YPositionForMoveTop)
			{
				// Moves it to 495 above the previous array element, wrapping so element 0 follows
				// the last; with three objects, object 0 is placed above object 2.
				bac[i].transform.setLocalY(bac[((i + bac.Length-1) % bac.Length)].transform.localPosition.y + 495);
			}
		}
	}
}
