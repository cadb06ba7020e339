/*
 * In Awake, applies the inspector's alternate scale and position when height divided by width
 * falls in [1.3, 1.7). For example, width 1536 and height 2048 (1.33) match, but 1080×1920 (1.78)
 * does not.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DataKeeper;
using UIAssistTools;
using GM;
using ILRDemo;
public class PictureRectTransformAdaptive:MonoBehaviour
{
   
	[HowinInspectorLabel("pad缩放大小")]
	public Vector3 m_IpadSize;
	[HowinInspectorLabel("pad位置")]
	public Vector3 m_IpadPos;

	bool is_Ipad = false;
	void Awake ()
	{
		float aspect = (float)Screen.height/(float)Screen.width;
		if (aspect >= 1.3f && aspect<1.7f)
		{
			transform.localScale = m_IpadSize;
			transform.localPosition = m_IpadPos;
		}
	}
}
