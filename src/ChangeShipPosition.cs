/*
 * On start, turns the ship's back collider off and its stairs on.
 */
using UnityEngine;

public class ChangeShipPosition : MonoBehaviour
{
    public GameObject shipBackCollider;
    public GameObject shipStairs;

    private void Start()
    {
        shipBackCollider.SetActive(false);
        shipStairs.SetActive(true);
    }
}
