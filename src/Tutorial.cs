/*
 * Runs a four-step on-screen tutorial as a coroutine. Each step hides the controls, types its
 * instruction one letter at a time with a typing sound, reveals the matching control and waits
 * five seconds. index picks both the text in GetNextText and the control in TaskCompleted, so it
 * must advance only after both. FinishTutorial hides the tutorial UI, sets control scales and
 * shows the controls, either after the last step or when the skip button stops the coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public GameObject walkButton;
    public GameObject runButton;

    public GameObject joyStick;

    public GameObject playerStateButton;

    public GameObject swipeScreen;
    public GameObject fireButton;

    public GameObject tutorialSkipButton;
    public GameObject tutorialBar;

    public GameObject hand; //tut hand

    public Text tutorialText;

    private readonly string joystickText = "Use Joystick to Move";

    public soundManagerGamePlay soundManager;

    public uiHandler uiHandlerScript;
    public InputControl inputControl;

    public int index;
    private readonly string walkRunText = "Press to Move Around";
    private readonly string swipeText = "Swipe for Rotation";
    private readonly string playerStatesText = "Press to Change Player States";
    private readonly string fireText = "Tap to Shoot";
    private string stepText;

    private Coroutine tutorialCo;

    // Start is called before the first frame update
    private void Start()
    {
        index = 0;

        swipeScreen.SetActive(false);

        tutorialSkipButton.SetActive(true);
        tutorialBar.SetActive(true);

        // The handle is kept so that SkipButtonTutorialClicked can stop this exact coroutine.
        tutorialCo = StartCoroutine(StartTextAnimation());
    }

    private IEnumerator StartTextAnimation()
    {
        // Four passes match indexes 0 to 3, the only ones GetNextText and TaskCompleted handle.
        for (var j = 0; j < 4; j++)
        {
            uiHandlerScript.hideControls();

            tutorialText.text = string.Empty;
            stepText = GetNextText();
            yield return new WaitForSeconds(1f);

            // Typing takes 0.08 seconds per character: the 20-character joystick text takes 1.6
            // seconds, after the one-second pause.
            for (var i = 0; i < stepText.Length; i++)
            {
                tutorialText.text += stepText[i];
                soundManager.playLetterTypingSound();
                yield return new WaitForSeconds(0.08f);
            }

            TaskCompleted();
            index++;
            yield return new WaitForSeconds(5f);
        }

        FinishTutorial();
    }

    private void FinishTutorial()
    {
        uiHandlerScript.hideControls();
        tutorialSkipButton.SetActive(false);
        tutorialBar.SetActive(false);
        hand.SetActive(false);
        swipeScreen.SetActive(true);
        ArrangeScales();
        uiHandlerScript.showControls();
    }

    private void TaskCompleted()
    {
        if (index == 0)
        {
            // In joystick mode this step only shows the joystick, and the early return skips the
            // walk and run buttons.
            if (MyGameConstants.isJoystick)
            {
                joyStick.SetActive(true);
                return;
            }

            walkButton.SetActive(true);
            runButton.SetActive(true);
            runButton.GetComponent<Animation>().Play();
            // The walk button animation starts half a second after the run button's.
            StartCoroutine(PlayWalkButtonAnim());
        }
        else if (index == 1)
        {
            hand.SetActive(true);
            swipeScreen.SetActive(true);
        }
        else if (index == 2)
        {
            playerStateButton.SetActive(true);
            playerStateButton.GetComponent<Animation>().Play();
        }
        else if (index == 3)
        {
            fireButton.SetActive(true);
            fireButton.GetComponent<Animation>().Play();
        }
    }

    private IEnumerator PlayWalkButtonAnim()
    {
        yield return new WaitForSeconds(0.5f);
        walkButton.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(4.5f);

        // These hold flags are cleared five seconds after the walk step began.
        inputControl.forwardHold = false;
        inputControl.sprintHold = false;
    }

    private void ArrangeScales()
    {
        // The walk and run buttons are rescaled only in buttons mode; the fire button gets 1.5 on
        // x and y.
        if (!MyGameConstants.isJoystick)
        {
            //Buttons controls
            walkButton.transform.localScale = new Vector3(1f, 1f, 1f);
            runButton.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        playerStateButton.transform.localScale = new Vector3(1f, 1f, 1f);
        fireButton.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
    }

    private string GetNextText()
    {
        if (index == 0)
        {
            if (MyGameConstants.isJoystick)
            {
                return joystickText;
            }

            return walkRunText;
        }

        if (index == 1) return swipeText;

        if (index == 2)
        {
            // GetNextText runs at the start of step 2, so this also hides the swipe area and hand
            // that step 1 showed.
            swipeScreen.SetActive(false);
            hand.SetActive(false);
            return playerStatesText;
        }

        if (index == 3) return fireText;

        // Any index past 3 gives empty text.
        return string.Empty;
    }

    public void SkipButtonTutorialClicked()
    {
        soundManager.playButtonClickedSound();

        // Only the step loop stops; a PlayWalkButtonAnim coroutine already running still finishes
        // and clears the hold flags.
        StopCoroutine(tutorialCo);

        FinishTutorial();
    }
}
