using UnityEngine;

public class levelCompleteCaller : MonoBehaviour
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

    public void callLevelComplete()
    {
        // Set the flag first so it is already true when the handler runs.
        gameHandlerScript.isLevelComplete = true;
        gameHandlerScript.levelCompleteHandler();
    }
}
