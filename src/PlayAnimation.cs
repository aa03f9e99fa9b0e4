/*
 * Plays the default Animation on the logo or the play button when the matching public method is
 * called.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour
{
    public GameObject logo;
    public GameObject playButton;

    public void PlayLogoAnimation()
    {
        logo.GetComponent<Animation>().Play();
    }

    public void PlayButtonAnimation()
    {
        playButton.GetComponent<Animation>().Play();
    }
}
