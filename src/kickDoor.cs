using UnityEngine;

public class kickDoor : MonoBehaviour
{
    public GameObject dooor;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void openTheDoor()
    {
        // PlayQueued waits for the current clip to finish rather than cutting it.
        dooor.GetComponent<Animation>().PlayQueued("doorOpenAnim");
    }
}
