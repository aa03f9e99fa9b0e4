using UnityEngine;

/// <summary>
/// Shows the floor while any collider is inside this trigger and hides it as soon as any collider
/// leaves.
/// </summary>
public class floorHandler : MonoBehaviour
{
    public GameObject floor;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        floor.gameObject.SetActive(true);
    }

    void OnTriggerStay(Collider other)
    {
        floor.gameObject.SetActive(true);
    }

    void OnTriggerExit(Collider other)
    {
        floor.gameObject.SetActive(false);
    }
}
