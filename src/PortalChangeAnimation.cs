/*
 * Plays the portal swirl and then hands control back through a callback. setEndedCallback has to
 * be set before onPortal, because portalAction calls the stored callback one second later.
 */
using UnityEngine;
using System;
using System.Collections;

using DG.Tweening;

public class PortalChangeAnimation : MonoBehaviour
{
    Action endedCallback;

    public void setEndedCallback(Action callback)
    {
        endedCallback = callback;
    }

    // The swirl grows over 1 second, then the ended callback is called.
    public void onPortal()
    {
        gameObject.SetActive(true);
        transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 1.0f);

        StartCoroutine(portalAction());
    }

    IEnumerator portalAction()
    {
        yield return new WaitForSeconds(1.0f);

        endedCallback();
    }
}
