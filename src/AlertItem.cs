/*
 * Animates a tip label that fades in while moving from a start point to a stay point, waits, then
 * moves to an end point while fading out and destroys its object. Positions come from the
 * inspector defaults or, after setCustomPos, from three custom points. TipState exposes the
 * current phase so other code can shift the tip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class AlertItem : MonoBehaviour
{
	
	[HowinInspectorLabel("默认起始位置")]
	public Vector3 FromPosDefault = new Vector3 (0, 100, -1000);
	[HowinInspectorLabel("默认停留位置")]
	public Vector3 StayPosDefault = new Vector3(0, 250, -1000);
	[HowinInspectorLabel("默认结束位置")]
	public Vector3 ToPosDefault = new Vector3(0, 400, -1000);

	bool useCustomPos = false;

	private Vector3 _from;
	/// <summary>
	/// The getter and setter both follow useCustomPos, so a write changes whichever copy is active.
	/// </summary>
	public  Vector3 FromPos{
		get{
			return useCustomPos ? _from : FromPosDefault;
		}
		set{
			if(useCustomPos)
				_from = value;
			else
				FromPosDefault = value;
		}

	}
	private Vector3 _stay;
	public Vector3 StayPos{
		get{
			return useCustomPos ? _stay : StayPosDefault;
		}
		set{
			if(useCustomPos)
				_stay = value;
			else
				StayPosDefault = value;
		}
	}
	private Vector3 _to;
	public  Vector3 ToPos{
		get{
			return useCustomPos ? _to : ToPosDefault;
		}
		set{
			if(useCustomPos)
				_to = value;
			else
			ToPosDefault = value;
		}
	}
	
	float appearTime = 0.5f;
	float stayTime = 1.5f;
	float disappearTime =0.5f;
	
	[HideInInspector]
	public TipMoveState TipState;
	
	string tipStr = "";
	
	
	/// <summary>
	/// stayTime counts from the start of the fade-in, so with 0.5 s appear and 1.5 s stay the label
	/// rests about 1 s. A label already above ToPos is destroyed at once instead of fading.
	/// </summary>
	IEnumerator startAnim()
	{
		TipState = TipMoveState.Appear;
		tipLabel.text = tipStr;
		Color originalColor = tipLabel.color;
		// This transparent copy of the colour is where the fade-in starts and the fade-out ends.
		Color currentColor = new Color (originalColor.r, originalColor.g, originalColor.b, 0);
		tipLabel.color = currentColor;
		tipLabel.transform.localPosition = FromPos;
		tipLabel.transform.DOLocalMove (StayPos, appearTime).OnComplete (()=>{
			TipState = TipMoveState.Show;
		});
		tipLabel.DOColor (originalColor, appearTime);

		yield return new WaitForSeconds (stayTime);

		TipState = TipMoveState.Disappera;
		if (tipLabel.transform.localPosition.y > ToPos.y) {
			Destroy (this.gameObject);
		}
		else
		{
			tipLabel.transform.DOLocalMove (ToPos, disappearTime);
			tipLabel.DOColor (currentColor, disappearTime);
			
			yield return new WaitForSeconds (disappearTime);
			Destroy (this.gameObject);
		}
	}
	
	public void Awake ()
	{
		tipLabel = gameObject.GetComponent<Text> ();

	}

	/// <summary>
	/// Needs exactly three points, in from, stay, to order. Any other count falls back to the
	/// defaults and logs an error.
	/// </summary>
	public void setCustomPos(List<Vector3> positons)
	{
		if (positons.Count == 3) 
		{
			useCustomPos = true;
			_from = positons [0];
			_stay = positons [1];
			_to = positons [2];
		} 
		else
		{
			useCustomPos = false ;
			HowinLog.Error("位置配置错误");
		}
	}


	Text tipLabel;
	public void showTip(string tips)
	{

		tipStr = tips;
		TipState = TipMoveState.None;
		// Started by name, so the method name must match. It runs to its first yield here, so
		// TipState is Appear before showTip returns.
		StartCoroutine ("startAnim"); 

	}


	public void ChangeMoveTo(Vector3 newPos)
	{
		// Killing the transform tweens drops the appear move without its OnComplete, so TipState
		// stays Appear. The colour fade keeps running.
		tipLabel.transform.DOKill ();
		tipLabel.transform.DOLocalMove (newPos, appearTime);
	}
}
