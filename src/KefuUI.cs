/*
 * Shows and hides the KefuPanel through UIManager. The complaint button opens an external support
 * page in the browser.
 */
using UnityEngine;

public class KefuUI : MonoBehaviour 
{
	private const string Name = "KefuPanel";

	public static void Show(int depth = 0) 
	{	
		UIManager.instance.ShowPanel (Name, depth);
	}

	public void OnClose() 
	{
		UIManager.instance.HidePanel (Name, false);
	}

	public void OnComplain()
	{
		Application.OpenURL ("http://support.example:8100/bear/index.php?m=Top&a=kefu");
	}
}
