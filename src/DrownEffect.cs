/*
 * Shows the drowning level-fail dialogue once, the first time an object tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class DrownEffect : MonoBehaviour
{
    public uiHandler uiHandlerScript;

    bool once;

    private void OnTriggerEnter(Collider other)
    {

        if (other.tag.Equals("Player"))
        {
            if (!once)
            {
                once = true;

                uiHandlerScript.showLevelFailDialogueDrown();

            }
        }
    }
}
