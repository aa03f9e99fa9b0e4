using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a text into this object's Text a letter at a time, then shows the OK button.
/// </summary>
public class LetterTyping : MonoBehaviour
{
    public soundManagerGamePlay soundManager;
    public uiHandler uiHandlerScript;

    private Coroutine typingCo;

    public void StartPrinting(string text)
    {
        typingCo = StartCoroutine(TypeText(text));
    }

    private IEnumerator TypeText(string text)
    {
        var label = GetComponent<Text>();
        label.text = string.Empty;

        // Letters appear 0.08 s apart, as in the tutorial.
        for (var i = 0; i < text.Length; i++)
        {
            label.text += text[i];
            soundManager.playLetterTypingSound();
            yield return new WaitForSeconds(0.08f);
        }

        uiHandlerScript.showokButton();
    }

    public void SkipPrinting(string text)
    {
        if (typingCo != null)
        {
            StopCoroutine(typingCo);
        }

        GetComponent<Text>().text = text;
    }
}
