/*
 * Each frame while nearPlayer is false, moves this object's AI toward player_, walking within
 * minRunningDistance and running beyond it. Entering or leaving a trigger tagged PlayerPos sets
 * nearPlayer two seconds later, which stops or resumes the chase.
 */
using UnityEngine;
using System.Collections;

public class FollowPlayer : MonoBehaviour
{
    public Transform player_;
    public float minRunningDistance;

    public bool nearPlayer;

    // Update is called once per frame
    void Update()
    {
        if (!nearPlayer)
        {
            if (Vector3.Distance(transform.position, player_.position) <= minRunningDistance)
            {
                GetComponent<AI>().speedAmt = GetComponent<AI>().walkSpeed;
            }
            else
            {
                GetComponent<AI>().speedAmt = GetComponent<AI>().runSpeed;
            }

            GetComponent<AI>().MoveTowards(player_.position);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("PlayerPos"))
        {
            StartCoroutine(delayed_bool_set(true));
        }
    }

    /// <summary>
    /// These coroutines are never cancelled. If the object leaves and then re-enters within a
    /// second, the later coroutine finishes last and its value is the one that stays.
    /// </summary>
    IEnumerator delayed_bool_set(bool val)
    {
        yield return new WaitForSeconds(2f);

        nearPlayer = val;
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag.Equals("PlayerPos"))
        {
            StartCoroutine(delayed_bool_set(false));
        }
    }
}
