/*
 * Activates one room object when a Player-tagged collider enters this trigger. The Room flags set
 * on this component choose which room.
 */
using UnityEngine;

public class roomHandler : MonoBehaviour
{

    public GameObject room1;
    public GameObject room2;
    public GameObject room3;
    public GameObject room4;
    public bool Room1;
    public bool Room2;
    public bool Room3;
    public bool Room4;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("Player"))
        {
            // Only the first true flag counts, so with Room1 and Room3 both set, only room1 is
            // enabled.
            if (Room1)
            {
                room1.SetActive(true);
            }else if (Room2)
            {
                room2.SetActive(true);
            }else if (Room3)
            {
                room3.SetActive(true);
            }else if(Room4)
            {
                room4.SetActive(true);
            }
        }
    }

}
