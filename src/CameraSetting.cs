using UnityEngine;

public class CameraSetting : MonoBehaviour
{
    /// <summary>
    /// GameBackground also uses this as the width of one tile.
    /// </summary>
    public float widthSize = 17.78f;                    //메인 카메라가 보는 넓이
}
