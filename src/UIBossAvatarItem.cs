/*
 * Shows a boss sprite and plays the animation chosen by the action's acType: a move through the
 * given positions, or removal after a delay. Other types only set the sprite.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBossAvatarItem : MonoBehaviour
{
    public Image boosSprite;
    void OnEnable()
    {
        isFirstEnterGamelevel = ModelLevelManager.instance.IsFirstEnterGameLevelPanel;
    }

    void ContinuePanelMove()
    {
		
    }
    public float bossWaitTime = 0.5f;
    private bool hasPlayFirstAni = false;
    bool isFirstEnterGamelevel = false;

    private Vector2 moveTrans;
    public void RefreshBossAni(levelActionConfig action, List<Vector2> positions)
    {
        ImageUtil.SetSprite(boosSprite, action.spriteName);
        if (action.acType == UIBossActionType.move)
        {
			// Started by name with one argument, so the coroutine name must match. Each position
			// gets a 0.5 s tween followed by a 0.5 s wait, so the stops are visited one after
			// another.
			StartCoroutine ("BossMove", positions);
        }
        else if (action.acType == UIBossActionType.destroy)
        {
			StartCoroutine ("DestroyBoss");
        }

		// The first call for a boss finds the flag unset and records it.
		if (GetIsBossFirstScale (action.boosId))
		{
			SetIsBossFirstScale (action.boosId);
        }
	}


	IEnumerator BossMove(List<Vector2> positions)
	{
		for (int i = 0; i < positions.Count; i++) {
			transform.DOLocalMove (positions [i], 0.5f);
			yield return new WaitForSeconds (0.5f);
		}
	}

	IEnumerator DestroyBoss ()
	{
		yield return new WaitForSeconds (2);
		Destroy (this.gameObject);
	}


	public static int showAniCount = 0;

	void SetIsBossFirstScale(int bossId)
    {
		PlayerUtils.Save("SetIsBossFirstScale" + bossId, 1);
	}

	bool GetIsBossFirstScale(int bossId)
	{
		return PlayerUtils.GetInt("SetIsBossFirstScale" + bossId, 0) == 0;
	}




}
