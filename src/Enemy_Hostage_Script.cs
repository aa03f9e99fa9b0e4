using UnityEngine;

public class Enemy_Hostage_Script : MonoBehaviour
{

    public GameObject friend;
    public GameObject hostage;

    public Animation animation;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the Animation from the first child, so this object must have at least one child
        // with that component.
        animation = gameObject.transform.GetChild(0).GetComponent<Animation>();
        animation.Play("walk");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
