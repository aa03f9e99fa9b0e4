/*
 * Sets this camera's near plane to 0.03 on level 7 and its far plane to 40 on levels 12 to 14;
 * other levels keep the camera's own values.
 */
using UnityEngine;

public class FarNearSettings : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        if (MyGameConstants.currentLevel == 7) GetComponent<Camera>().nearClipPlane = 0.03f;
        else if (MyGameConstants.currentLevel == 12 || MyGameConstants.currentLevel == 13 ||
                 MyGameConstants.currentLevel == 14)
            GetComponent<Camera>().farClipPlane = 40;
    }
}
