/*
 * When the meeting animation ends, this person plays SittingIdle and otherPerson plays Meeting.
 */
using UnityEngine;

public class MeetingHandler : MonoBehaviour
{
    public GameObject otherPerson;

    public void MeetingAnimEnd()
    {
        GetComponent<Animation>().Play("SittingIdle");
        otherPerson.GetComponent<Animation>().Play("Meeting");
    }
}
