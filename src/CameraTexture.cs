/*
 * Shows render texture t on this object's renderer material when enabled, and releases t after
 * each frame's updates. The renderer lookup is cached.
 */
using UnityEngine;

public class CameraTexture : MonoBehaviour {
	public RenderTexture t;
	public Camera targetCamera;
	Renderer _render;

	void LateUpdate() {
			t.Release();
	}



	void OnEnable()
	{
		renderer.material.mainTexture = t;

	}
	Renderer renderer
	{
		get{ 
			if (_render == null) {
				_render = GetComponent<Renderer> ();
			}
			return _render;
		}
	}

	void OnGUI()
	{
	}

}
