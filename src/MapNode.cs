/*
 * Marks a map segment whose Start, End and, for transitions with transitionType above zero, End2
 * child transforms are found by name in Awake.
 */
using UnityEngine;

public class MapNode:MonoBehaviour
{
	public Transform StartPoint;
	public Transform EndPoint;
	public Transform EndPoint2;//转弯时使用
	public int ThemeID;
	public int ID;
	public int transitionType;
	public bool isCurve = false;


	void Awake()
	{
		StartPoint = transform.FindChild("Start");
		EndPoint = transform.FindChild("End");
		if ( transitionType > 0) EndPoint2 = transform.FindChild ("End2");
	}
	void EnableStartPoint()
	{
		// The start collider is re-enabled only when one exists.
		if(StartPoint.GetComponent<Collider>()!=null)	StartPoint.GetComponent<Collider>().enabled = true;
	}
}
