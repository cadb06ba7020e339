/*
 * Adds a new alert tip under the UIManager's AlertTipPanel and handles the tips already shown.
 * With showSingle they are destroyed; otherwise each is pushed up by the prefab's height and
 * removed once above its end position. The second overload also gives existing tips and the new
 * one the supplied from, stay and to points.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class UIManagerExtension
{
	public static void showMyTips(this UIManager um, string tips, bool showSingle = true)
	{
		int count = um.AlertTipPanel.transform.childCount;
		if (count > 0) 
		{
			if(showSingle)
			{
				// Object.Destroy takes effect at the end of the frame, so childCount and the child
				// indices stay valid during the loop.
				for (int i = 0; i < count; i++) 
				{
					Object.Destroy (um.AlertTipPanel.transform.GetChild (i).gameObject);
				}
			}
			else
			{
				for (int i = 0; i < count; i++) 
				{
					var child = um.AlertTipPanel.transform.GetChild (i);
					var childIm = child.GetComponent<AlertItem>();
					var height = um.AlertTip.GetComponent<RectTransform>().rect.height;
					var ChildStart = child.localPosition.y;
					switch(childIm.TipState)
					{
					case TipMoveState.Appear:
						// Older tips have lower indices and move further: with two tips and height
						// 50, child 0 aims 100 above StayPos and child 1 aims 50 above it. ToPos
						// rises by the same amount, capped at y 700.
						Vector3 childNewPosystart = childIm.StayPos+new Vector3(0, (count-i )*height, 0);
						childIm.ToPos+=new Vector3(0, (count-i )*height, 0);

						if(childIm.ToPos.y>700)
							childIm.ToPos = new Vector3 (childIm.ToPos.x, 700, childIm.ToPos.z);
						
						childIm.ChangeMoveTo (childNewPosystart);
						break;
					case TipMoveState.Show:
						// A resting tip jumps up one height at once instead of tweening.
						child.localPosition+=new Vector3(0,height,0);

						if(child.localPosition.y>childIm.ToPos.y)
						{
							Object.Destroy(child.gameObject);
						}
						break;
					}

					// This check runs for every state, so a fading tip already above its end point
					// is removed too.
					if(child.localPosition.y>childIm.ToPos.y)
					{
						Object.Destroy(child.gameObject);
					}
				}
			}

		}
		
		if (um.AlertTip != null) {
			var tip = Object.Instantiate (um.AlertTip);
			tip.GetComponent<RectTransform> ().SetParent (um.AlertTipPanel.transform);
			// Reparenting can carry over a different scale, so the scale is reset to one.
			tip.transform.localScale = Vector3.one;
			
						// DontRequireReceiver avoids an error if the clone has no showTip handler.
						tip.SendMessage("showTip", tips,SendMessageOptions.DontRequireReceiver);
						
		}
	}


	public static void showMyTips(this UIManager um, string tips, bool showSingle,Vector3 from,Vector3 stay,Vector3 to)
	{
		List<Vector3> config = new List<Vector3> ();
		config.Add (from);
		config.Add (stay);
		config.Add (to);

		int count = um.AlertTipPanel.transform.childCount;
		if (count > 0) 
		{
			if (showSingle) 
			{
				for (int i = 0; i < count; i++) 
				{
					Object.Destroy (um.AlertTipPanel.transform.GetChild (i).gameObject);
				}
			}
			else
			{
				for (int i = 0; i < count; i++) 
				{
					var child = um.AlertTipPanel.transform.GetChild (i);
					var childIm = child.GetComponent<AlertItem> ();
					// Switches the tip to the new points before it is shifted, so the ToPos change
					// below goes to its custom copy.
					childIm.setCustomPos (config);

					var height = um.AlertTip.GetComponent<RectTransform> ().rect.height;
					var ChildStart = child.localPosition.y;
					switch(childIm.TipState)
					{
					case TipMoveState.Appear:
						Vector3 childNewPosystart = childIm.StayPos+new Vector3(0, (count-i )*height, 0);
						childIm.ToPos+=new Vector3(0, (count-i )*height, 0);
						
						if(childIm.ToPos.y>700)
							childIm.ToPos = new Vector3 (childIm.ToPos.x, 700, childIm.ToPos.z);
						
						childIm.ChangeMoveTo (childNewPosystart);
						break;
					case TipMoveState.Show:
						child.localPosition+=new Vector3(0,height,0);
						
						if(child.localPosition.y>childIm.ToPos.y)
						{
							Object.Destroy(child.gameObject);
						}
						break;
					}
					
					if(child.localPosition.y>childIm.ToPos.y)
					{
						Object.Destroy(child.gameObject);
					}

				}

			}

		}
		
		if (um.AlertTip != null) {
			var tip = Object.Instantiate (um.AlertTip);
			tip.GetComponent<RectTransform> ().SetParent (um.AlertTipPanel.transform);
			tip.transform.localScale = Vector3.one;
			
			var alertItem = tip.GetComponent<AlertItem> ();
			alertItem.setCustomPos (config);

			tip.SendMessage("showTip", tips,SendMessageOptions.DontRequireReceiver);
			
		}
	}
}
