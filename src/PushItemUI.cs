/*
 * Each time the object is enabled, waits waitTime seconds, turns the card particle on, then waits
 * waitTime more and turns it off again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;

public class PushItemUI : MonoBehaviour
{
    public GameObject cardParticle;
    public float waitTime = 2;

    void OnEnable()
    {
        // The coroutine is started by its string name, so that name must stay in sync with the
        // method.
        StartCoroutine("ShowParticle");
    }

    IEnumerator ShowParticle()
    {
        yield return new WaitForSeconds(waitTime);
        cardParticle.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        cardParticle.SetActive(false);
    }
}
