/*
 * Animated progress bar: a mask's width eases toward a target width each frame, and a marker
 * transform follows the mask's right edge. Init must run first so that the full width is known.
 */
using UnityEngine;
using UnityEngine.UI;


public class LoadingSliderItem : MonoBehaviour {


	public RectTransform ForeParts;
	public RectTransform MaskHide; //压住底下部分隐藏滚动条的遮罩
	public Transform MoveTras;	   //滚动条运动到哪
	float maxWidth;
	private float moveTrasLeftPos;
	float fromValue;
	[HowinInspectorLabel("进度条值(0-1)")]
	public float value = 0;
	public float speed = 1;
	float toValue;





	public void Init()
    {
		fromValue=-1;
		maxWidth = GetComponent<RectTransform>().rect.width;
		moveTrasLeftPos = (-maxWidth / 2.0f) - 20f;

		MaskHide.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, maxWidth);
		MoveTras.setLocalX(moveTrasLeftPos + maxWidth);
	}


	/// <summary>
	/// Eases the current width toward the target by a factor of deltaTime*speed and snaps once
	/// within 1 unit. Both values are floored at 1, so the mask never reaches zero width.
	/// </summary>
	public void Update()
	{
		if (fromValue != toValue)
		{
			fromValue = Mathf.Max(1, fromValue);
			toValue = Mathf.Max(1, toValue);

			fromValue = Mathf.Lerp(fromValue, toValue, Time.deltaTime * speed);
			if(Mathf.Abs(fromValue - toValue) < 1)
				fromValue = toValue;
			
			MaskHide.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fromValue);
			MoveTras.setLocalX(moveTrasLeftPos + fromValue);
		}
	}

	/// <summary>
	/// Maps a 0-1 fraction to a target width. For example, 0.5 on a 400-wide bar gives 200, and the
	/// marker ends at -220+200 = -20. Before Init, maxWidth is 0, so every target is 0.
	/// </summary>
	public void SetSliderValue(float _value)
	{
		_value = Mathf.Clamp01(_value);
		toValue = maxWidth * _value;

	}

	public void InitSlider()
	{
		value=0;
		setValue();
	}

	/// <summary>
	/// Restarts the animation from an empty bar toward the inspector value. InitSlider passes 0,
	/// which leaves both widths at 1, so Update stays idle.
	/// </summary>
	[ContextMenu("设置slider")]
	void setValue()
	{
		fromValue = 0;

		value = Mathf.Clamp01(value);
		toValue = maxWidth * value;

		fromValue = Mathf.Max(1, fromValue);
		toValue = Mathf.Max(1, toValue);
	}

	void moveF()
	{
		int siblingIndex = ForeParts.GetSiblingIndex();
		ForeParts.SetSiblingIndex(siblingIndex+1);
	}

	void moveB()
	{
		int siblingIndex = ForeParts.GetSiblingIndex();
		ForeParts.SetSiblingIndex(siblingIndex-1);
	}
}
