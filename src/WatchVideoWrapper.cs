using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows rewarded videos and grants the reward kept in watchVideo once the ad-shown event fires.
/// </summary>
public class WatchVideoWrapper : MonoBehaviour
{
    public GameObject watchVideoNotAvailable;

    public GameObject sheet;
    public soundManagerGamePlay soundManager;

    // Start is called before the first frame update
    private void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so a wrapper from an unloaded scene is
        // not rewarded again.
        ConsoliAds.onRewardedVideoAdShownEvent += RewardUser;
    }

    private void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= RewardUser;
    }

    private void OnEnable()
    {
    }

    public void OkButtonNoAdAvailableDialogClicked()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        watchVideoNotAvailable.GetComponent<Animation>().Play("notEnoughCoinsGone");
        Invoke("HideNoAdAvailableDialogue", 1f);
    }

    public void HideNoAdAvailableDialogue()
    {
        watchVideoNotAvailable.SetActive(false);
    }

    public void WatchVideoCoinsClicked()
    {
        soundManager.playButtonClickedSound();

        if (ConsoliGSSUtills.isVideoAvailable())
        {
            // watchVideo picks the reward: 0 gives coins, 1 a bonus level, 2 the chosen level;
            // RewardUser sets it back to -1.
            MyGameConstants.watchVideo = 0;

            ConsoliGSSUtills.showAd(4);
        }
        else
        {
            watchVideoNotAvailable.SetActive(true);
        }
    }

    public void WatchVideoBonusClicked()
    {
        soundManager.playButtonClickedSound();

        if (ConsoliGSSUtills.isVideoAvailable())
        {
            MyGameConstants.watchVideo = 1;

            MyGameConstants.isWatchVideo = true;

            sheet.SetActive(true);
            ConsoliGSSUtills.showAd(4);
        }
        else
        {
            watchVideoNotAvailable.SetActive(true);
        }
    }

    public void WatchVideoPlayClicked(GameObject levelButton)
    {
        soundManager.playButtonClickedSound();

        if (ConsoliGSSUtills.isVideoAvailable())
        {
            MyGameConstants.watchVideo = 2;

            MyGameConstants.isWatchVideo = true;

            // The level is saved before the ad, so RewardUser loads it after the ad ends.
            MyGameConstants.currentLevel = levelButton.GetComponent<startLevel>().levelNo;
            MyGameConstants.isAssaultMode = levelButton.GetComponent<startLevel>().isAssaultLevel;

            sheet.SetActive(true);
            ConsoliGSSUtills.showAd(4);
        }
        else
        {
            watchVideoNotAvailable.SetActive(true);
        }
    }

    public void RewardUser()
    {
        Debug.Log("In RewardUser ()");
        if (MyGameConstants.watchVideo == 0)
        {
            MyGameConstants.watchVideo = -1;

            // Adds 100 coins, then shows the new total in the object named "CoinText".
            int coins = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0);
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, coins + 100);

            GameObject.Find("CoinText").GetComponent<Text>().text = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0).ToString();
        }
        else if (MyGameConstants.watchVideo == 1)
        {
            MyGameConstants.watchVideo = -1;
            // Random.Range with ints excludes the maximum. With levelsUnlocked 3 and totalLevels
            // 10 it picks 5 to 9; the lower end is at most the last level, so the range is never
            // empty and the check after it always passes.
            int levIndex = Random.Range(Mathf.Min(PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 1) + 2,
                MyGameConstants.totalLevels - 1), MyGameConstants.totalLevels);
            if (levIndex <= MyGameConstants.totalLevels)
            {
                MyGameConstants.currentLevel = levIndex;
                Debug.Log("Bonus Level = " + levIndex);
                // Scene 2 is loaded for both the bonus and the chosen-level rewards; sceneToLoad
                // says so to the mission's settings, as the loading screen's path does.
                MyGameConstants.sceneToLoad = 2;
                SceneManager.LoadScene(2);
            }
        }
        else if (MyGameConstants.watchVideo == 2)
        {
            MyGameConstants.watchVideo = -1;
            Debug.Log("Level = " + MyGameConstants.currentLevel);

            MyGameConstants.sceneToLoad = 2;
            SceneManager.LoadScene(2);
        }
    }
}
