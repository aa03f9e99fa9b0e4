/*
 * Plays the Animation on up to two door objects, either at start when openDoors is set or the
 * first time an object tagged Player enters this trigger.
 */
using UnityEngine;

public class DoorAnimation : MonoBehaviour
{
    public GameObject door1;
    public GameObject door2;
    public bool openDoors;

    /// <summary>
    /// Set on the first opening, so the doors play at most once, whether from Start or from the
    /// trigger.
    /// </summary>
    bool once;

    // Start is called before the first frame update
    void Start()
    {
        if (openDoors)
        {
            once = true;
            OpenTheDoors();
        }
    }

    private void OpenTheDoors()
    {
        // A missing door reference is skipped, so either door may be left empty.
        if (door1)
        {
            door1.GetComponent<Animation>().Play();
        }
        if (door2)
        {
            door2.GetComponent<Animation>().Play();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            if (!once)
            {
                once = true;

                OpenTheDoors();
            }
        }
    }
}
