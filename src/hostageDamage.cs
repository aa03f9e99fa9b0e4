using UnityEngine;

/// <summary>
/// Component holding a GameHandler reference, assigned in the Inspector.
/// </summary>
public class hostageDamage : MonoBehaviour
{
    public GameHandler gameHandlerScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void onCollisionEnter(Collision other)
    {

    }
}
