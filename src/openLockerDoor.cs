using UnityEngine;

public class openLockerDoor : MonoBehaviour
{
    public GameObject safe;
    public GameObject keys;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void openSafe()
    {
        safe.GetComponent<Animation>().PlayQueued("lockerOpener");
    }

    public void pickUpItem()
    {
        // Plays on this object's own Animation, not the safe's, after any current clip.
        GetComponent<Animation>().PlayQueued("pickKey");
    }

    public void hideKeys()
    {
        // Only deactivates the keys; they stay in the scene.
        keys.gameObject.SetActive(false);
    }


}
