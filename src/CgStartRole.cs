/*
 * Starts the camera animation by enabling its Animation component.
 */
using UnityEngine;

public class CgStartRole : MonoBehaviour {

	public Animation cameraAnimator;


	public void CameraStartMove()
	{
		cameraAnimator.enabled=true;
	}

}
