/*
 * Shows the stone at a given point and tweens it away by its offset over 4.5 seconds, relative to
 * that point; offAction hides it again.
 */
using UnityEngine;

using DG.Tweening;

public class CrackStone : MonoBehaviour
{
    public Vector3 offset;                              //날아가는 거리

    public void onAction(Vector3 position)
    {
        gameObject.SetActive(true);
        transform.position = position;
        // SetRelative adds the offset to the start, so a stone placed at (90, 3) with offset (-3,
        // 4) ends at (87, 7).
        transform.DOMove(offset, 4.5f).SetRelative();
    }

    public void offAction()
    {
        gameObject.SetActive(false);
    }
}
