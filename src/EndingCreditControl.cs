/*
 * Shows the credits and scrolls them up 20 units over 20 seconds.
 */
using UnityEngine;

using DG.Tweening;

public class EndingCreditControl : MonoBehaviour
{
    public void startAction()
    {
        gameObject.SetActive(true);
        transform.DOMoveY(20.0f, 20.0f).SetRelative();
    }
}
