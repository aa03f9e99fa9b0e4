/*
 * Loads the chosen level and weapon when the scene starts, then turns fail and complete requests
 * into UI dialogues. Awake reads the level and gun from MyGameConstants, places the player at that
 * level's start marker and enables only that level's child under levelObject. Start shows the
 * objective and hides environmentPeople outside levels 1–5 and 15–18. levelFailHandler and
 * levelCompleteHandler delay their dialogues with Invoke, and once lets failure fire only one
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameHandler : MonoBehaviour
{
    /// <summary>
    /// Indexed by currentLevel; the level counts as complete only when killCount equals that entry.
    /// </summary>
    public int[] totalCriminals;
    public int killCount;
    public int currentLevel;
    public int totalLevels;
    public GameObject levelObject;
    public bool seen;
    public bool isLevelComplete;
    public Transform playerParent;
    public GameObject playerObject;
    public GameObject fpsCamera;
    public PlayerWeapons gunHandler;
    public uiHandler uiHandlerScript;
    public bool isLevelFailed;
    public soundManagerGamePlay soundHandler;
    public InputControl inputControlsHandler;
    public Transform environmentPeople;
    /// <summary>
    /// Set by the first levelFailHandler call and never cleared here, so later failure calls are
    /// ignored.
    /// </summary>
    bool once;

    private void Awake()
    {
        ConsoliGSSUtills.hideBanner();
        // Must be set before spawnAtStartPosition and setLevel, which pick levelObject children by
        // this index.
        currentLevel = MyGameConstants.currentLevel;
        setWeapon();
        spawnAtStartPosition();
        setLevel();
    }

    private void Start()
    {
        uiHandlerScript.showObjectiveDialogue();
        // Same level ranges as AlertTheEnvironment; the empty branch leaves the environment people
        // active for those levels.
        if (currentLevel >0 && currentLevel <=5 || currentLevel >=15 && currentLevel <=18)
        {
            
        }
        else
        {
            environmentPeople.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)&& !uiHandlerScript.loading.activeSelf)
        uiHandlerScript.showPauseDialogue();
    }


    /// <summary>
    /// The casts truncate, and a leading zero is added below ten, so 125f gives "2 : 05" and 70f
    /// gives "1 : 10".
    /// </summary>
    public string ToMinuteSeconds(float time)
    {
        int minutes = (int)(time / 60f);
        int seconds = (int)(time % 60f);
        if (seconds >= 10)
            return minutes + " : " + seconds;
        return minutes + " : " + 0 + seconds;
    }

    public void levelFailHandler(bool plainFailure)
    {
        if(!once)
        {
            once = true;
            // true shows the level-fail dialogue after 2 seconds; false shows the hostage-killed
            // dialogue after 4 seconds.
            if (plainFailure)
            {
                Invoke(nameof(levelFailed), 2f);
            }
            else
            {
                Invoke(nameof(hostageShot), 4f);
            }
        }
        
       
    }

    public void hostageShot()
    {
        uiHandlerScript.showHostageKilledDialogue();
    }

    public void levelFailed()
    {
       
            uiHandlerScript.showLevelFailDialogue();
      
    }

    public void levelCompleteHandler()
    {
        if(!isLevelFailed)
        Invoke(nameof(levelComplete), 1f);
    }

    public void levelComplete()
    {
        // Exact equality, so with totalCriminals[3] = 4 the dialogue shows only at killCount 4,
        // and nothing is retried.
        if (killCount == totalCriminals[currentLevel])
        {
            uiHandlerScript.hideControls();
            uiHandlerScript.showLevelCompleteDialogue();
        }
    }

    IEnumerator timeScaleHandler()
    {
       
        Time.timeScale = 0.5f;
        // WaitForSeconds counts scaled time, so at half speed this lasts about 4 real seconds.
        yield return new WaitForSeconds(2f);
        Time.timeScale = 1f;
        uiHandlerScript.showLevelCompleteDialogue();
    }

    public void setLevel()
    {
        // Level i is child i, so totalLevels must not exceed levelObject's child count or GetChild
        // throws.
        for (int i = 0; i < totalLevels; i++)
        {
            if (currentLevel == i)
            {
                levelObject.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                levelObject.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void spawnAtStartPosition()
    {
        // Child 0 of the level is the start marker; its local position and world rotation are
        // copied to the player and camera.
        playerObject.transform.localPosition = new Vector3(levelObject.transform.GetChild(currentLevel).GetChild(0).transform.localPosition.x, levelObject.transform.GetChild(currentLevel).GetChild(0).transform.localPosition.y, levelObject.transform.GetChild(currentLevel).GetChild(0).transform.localPosition.z);
        fpsCamera.transform.eulerAngles = new Vector3(levelObject.transform.GetChild(currentLevel).GetChild(0).transform.eulerAngles.x, levelObject.transform.GetChild(currentLevel).GetChild(0).transform.eulerAngles.y, levelObject.transform.GetChild(currentLevel).GetChild(0).transform.eulerAngles.z);
    }

    public void spawnAtDoor()
    {
        // Child 7 of the level is the door marker.
        playerObject.transform.localPosition = new Vector3(levelObject.transform.GetChild(currentLevel).GetChild(7).transform.localPosition.x, levelObject.transform.GetChild(currentLevel).GetChild(7).transform.localPosition.y, levelObject.transform.GetChild(currentLevel).GetChild(7).transform.localPosition.z);
        fpsCamera.transform.eulerAngles = new Vector3(levelObject.transform.GetChild(currentLevel).GetChild(7).transform.eulerAngles.x, levelObject.transform.GetChild(currentLevel).GetChild(7).transform.eulerAngles.y, levelObject.transform.GetChild(currentLevel).GetChild(7).transform.eulerAngles.z);
    }

    public void setWeapon()
    {
        gunHandler.firstWeapon = MyGameConstants.gunNo;
        // Copies the chosen gun to the input control so both agree on the weapon.
        inputControlsHandler.weaponNo = gunHandler.firstWeapon;
    }

    public void skipIt()
    {
        
    }

    public void UpdateCriminalCountUI()
    {
        // Resolved by method name at runtime, so renaming UpdateCriminalCount on the UI object
        // breaks this without a compile error.
        uiHandlerScript.SendMessage("UpdateCriminalCount");
    }

    public void AlertTheEnvironment()
    {
        if (currentLevel > 0 && currentLevel <= 5 || currentLevel >= 15 && currentLevel <= 18)
        {
            for (int i = 0; i < environmentPeople.childCount; i++)
        {
            // Every child of environmentPeople needs a HostageScript, or GetComponent returns null
            // and the call throws.
            environmentPeople.GetChild(i).GetComponent<HostageScript>().Alert();
        }
        }
    }

    public void StopShooting()
    {
        // Deactivates the whole levelObject, including the current level and everything under it.
        levelObject.SetActive(false);
    }
}
