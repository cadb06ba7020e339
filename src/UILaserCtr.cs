/*
 * Grows a laser along local Z from zero to a length matching the target distance. After
 * HitCreateTime it triggers the target obstacle's death and spawns the hit effect, and the object
 * destroys itself DestroyTime seconds after Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILaserCtr : MonoBehaviour
{
	[HowinInspectorLabel("击中物体特效")]
	public GameObject HitEffect;
	[HowinInspectorLabel("速度")]
	public float speed = 2f;
	[HowinInspectorLabel("初始长度")]
	public float oriLength = 10f;

	[HowinInspectorLabel("销毁时间")]
	public float DestroyTime = 2f;
	[HowinInspectorLabel("特效生成延迟")]
	public float HitCreateTime = 1f;

	private float targetscalez;
	private float Timer = 0f;
	private Transform self;
	private Vector3 targetscale;
	private Vector3 effctPos;
	private bool showFlag = false;
	
	[HideInInspector]
	public GameObject targetObstacle;

	
	void Awake()
	{
		Timer = 0;
		targetscale = new Vector3(1, 1, 0);
		self = transform;
		self.localScale = targetscale;
		Destroy(gameObject, DestroyTime);
	}

	public void init(float dis, Vector3 _effectPos)
	{
		// Z scale at full growth; for example, a distance of 25 with oriLength 10 gives 2.5.
		targetscalez = dis / oriLength;
		effctPos = _effectPos;
		showFlag = true;
		StartCoroutine("createEffect");
	}


	public void Update()
	{
		if (showFlag)
		{
			// Timer reaches DestroyTime after DestroyTime/speed seconds, so with the defaults of 2
			// and 2 the beam reaches full length in 1 second and then stops growing.
			Timer += speed * Time.deltaTime;
			if (Timer > DestroyTime)
			{
				Timer = DestroyTime;
				showFlag = false;
			}

			targetscale.z = (Timer / DestroyTime) * targetscalez;
			self.localScale = targetscale;
		}
	}

	IEnumerator createEffect()
	{
		// If HitCreateTime is longer than DestroyTime, the object is destroyed first and this
		// coroutine never resumes.
		yield return new WaitForSeconds(HitCreateTime);

		//在对应物体上播放死亡动作
		if (targetObstacle != null)
		{
			// Searches inactive children too, and targetObstacle must be assigned before this
			// delay ends.
			targetObstacle.GetComponentInChildren<UIObstacleCtr>(true).OnDie();
		}
		
		GameObject effect = Instantiate(HitEffect);
		effect.transform.position = effctPos;
	}
}
