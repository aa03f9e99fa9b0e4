/*
 * Activates room2 once an object tagged Player enters this trigger.
 */
using UnityEngine;

public class otherRoomHandler : MonoBehaviour
{

    public GameObject room2;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            room2.SetActive(true);
        }
    }

}
