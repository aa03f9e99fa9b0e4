/*
 * Each frame casts a ray from the camera's screen centre along its forward direction. It picks the
 * nearest hit that is not on layer 28, sets isEnemyDetected from that collider's name and layer,
 * and passes the flag to the FPSPlayer for its crosshair.
 */
using System.Linq;
using UnityEngine;

public class ChangeCrossHair : MonoBehaviour
{
    public float DetectorLength = 20000f;
    public FPSPlayer fpsPlayer;
    public bool isEnemyDetected;

    public Camera myCamera;

    // Start is called before the first frame update
    private void Start()
    {
        myCamera = GetComponent<Camera>();
    }

    // Update is called once per frame
    private void Update()
    {
        var point = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        var rayOrigin = myCamera.ScreenToWorldPoint(point);

        // RaycastAll returns hits in no set order, so sorting by distance makes hits[0] the
        // nearest one.
        var hits = Physics.RaycastAll(rayOrigin, transform.forward, DetectorLength).OrderBy(h => h.distance)
            .ToArray();

        if (hits.Length == 0)
            isEnemyDetected = false;
        else
        {
            var hit = hits[0];

            if (hit.collider)
            {
                // Layer 28 hits are stepped over to the first hit on another layer; if every hit
                // is on layer 28, hit ends on the last of them, no later branch matches, and the
                // flag stays false.
                if (hit.collider.gameObject.layer == 28)
                {
                    isEnemyDetected = false;
                    for (var i = 1; i < hits.Length; i++)
                    {
                        hit = hits[i];

                        if (hit.collider.gameObject.layer == 28) continue;

                        break;
                    }
                }

                if (hit.collider.gameObject.layer == 26)
                {
                    isEnemyDetected = false;
                }
                else
                {
                    // A hit on a layer not named in these checks leaves isEnemyDetected at its
                    // value from the previous frame.
                    if (hit.collider.name.Contains("Criminal") &&
                        (hit.collider.gameObject.layer == 13 ||
                         hit.collider.gameObject.layer == 27))
                        isEnemyDetected = true;
                    else if (hit.collider.gameObject.layer == 10)
                        isEnemyDetected = false;
                    else if (hit.collider.gameObject.layer == 19)
                        isEnemyDetected = false;
                }
            }
        }

        fpsPlayer.ChangeCrossHair(isEnemyDetected);
    }
}
