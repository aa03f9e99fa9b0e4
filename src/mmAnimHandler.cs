using UnityEngine;

/// <summary>
/// Relays its two public calls to mainMenuHandler so this object can trigger them.
/// </summary>
public class mmAnimHandler : MonoBehaviour
{
    public mainMenuHandler mmHandler;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void playAnim(){
        mmHandler.playButtonAnim();
    }

    public void playOtherAnims(){
        mmHandler.otherMmAnims();
    }
}
