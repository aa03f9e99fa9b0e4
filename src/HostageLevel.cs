/*
 * Runs a hostage scene. One second after start it turns off the criminal's AI and plays his
 * animation. On levels 3 and 8 it counts down currentLevelTime while the UI timer runs and the
 * criminal lives, and fails the level when the time reaches zero. CriminalDied and HostageDied are
 * public hooks that set the hostage's Animator flag and play the criminal's death or Fire
 * animation.
 */
using UnityEngine;

public class HostageLevel : MonoBehaviour
{
    public GameObject hostage;
    public GameObject criminal;

    public GameHandler gameHandler;
    public uiHandler uiHandlerScript;

    public float currentLevelTime = 40f;

    bool isCriminalDied;

    /// <summary>
    /// Set true in Start and cleared when the time-up failure fires, so that failure is raised only
    /// once.
    /// </summary>
    bool once;

    // Start is called before the first frame update
    void Start()
    {
        once = true;

        Invoke("DisableAI", 1f);
    }

    void DisableAI()
    {
        criminal.GetComponent<AI>().enabled = false;
        criminal.GetComponent<Animation>().Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (MyGameConstants.currentLevel == 3 || MyGameConstants.currentLevel == 8)
        {
            if ((uiHandlerScript.startTimer) && (!isCriminalDied))
            {
                // The time keeps falling below zero; the once flag and the complete and failed
                // checks are what stop a second failure.
                currentLevelTime -= Time.deltaTime;

                if (once)
                {
                    if (!gameHandler.isLevelComplete)
                    {
                        if (!gameHandler.isLevelFailed)
                        {
                            if (currentLevelTime <= 0f)
                            {
                                once = false;
                                gameHandler.isLevelFailed = true;

                                uiHandlerScript.hideControls();
                                uiHandlerScript.showLevelFailDialogueTimeUp();
                            }
                        }
                    }
                }
            }
        }
    }

    public void CriminalDied()
    {
        hostage.GetComponent<Animator>().SetBool("flag", true);
        criminal.GetComponent<Animation>().PlayQueued("Death_3");
        // Stops the countdown, since Update checks this flag before subtracting time.
        isCriminalDied = true;
    }

    public void HostageDied()
    {
        // Unity treats a destroyed criminal as false here, so nothing plays once he is gone.
        if (criminal)
        {
            criminal.GetComponent<Animation>().Stop();
            criminal.GetComponent<Animation>().PlayQueued("Fire");
        }
    }
}
