using UnityEngine;

public class CrackPortalOpen : MonoBehaviour
{
    public GameObject glow;                             //열린 크랙 포탈 빛

    /// <summary>
    /// Only shows the glow; nothing in this class hides it.
    /// </summary>
    public void onPortal()
    {
        glow.SetActive(true);
    }
}
