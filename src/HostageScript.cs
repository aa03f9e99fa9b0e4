using UnityEngine;

/// <summary>
/// A bystander that reacts when the level alerts it.
/// </summary>
public class HostageScript : MonoBehaviour
{
    public void Alert()
    {
        GetComponent<Animator>().SetBool("flag", true);
    }
}
