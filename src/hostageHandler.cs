/*
 * Enables the hostages object when any collider enters this trigger.
 */
using UnityEngine;

public class hostageHandler : MonoBehaviour
{
    public GameObject hostages;
    
    private void OnTriggerEnter(Collider other)
    {
        hostages.SetActive(true);
    }

}
