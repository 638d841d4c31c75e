/*
 * Shows a dialog one sentence per continue click, typing each one out a character per frame.
 * actionAtEnd runs once the queue is empty and the box closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts can see that a box is open; QuestionManager sets and clears it too.
    /// </summary>
    public static bool dialogIsDisplayed = false;
    public Text dialogText;
    public Animator anim;
    public Button continueButton;
    public delegate void ActionAtEnd();

    public ActionAtEnd actionAtEnd;
    private Queue<string> sentences;

    // Start is called before the first frame update
    void Start()
    {
        sentences = new Queue<string>();
    }

   public void StartDialog(Dialog dialog)
    {
        if (dialogIsDisplayed) {
            return;
        }

        Debug.Log("Starting dialog");
        anim.SetBool("IsOpen", true);

        sentences.Clear();
        // Cleared first so repeated dialogs do not stack listeners and skip sentences on each
        // click.
        continueButton.onClick.RemoveAllListeners();
        foreach(string sentence in dialog.sentences) {
            sentences.Enqueue(sentence);
        }
        continueButton.onClick.AddListener(DisplayNextSentence);
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        Debug.Log("Displaying next sentence");
        // An empty dialog closes at once and still runs actionAtEnd.
        if (sentences.Count == 0)
        {
            EndDialog();
            return;
        }

        dialogIsDisplayed = true;
        string sentence = sentences.Dequeue();
        // Stops a sentence that is still typing, so two coroutines never write the text at once.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    void EndDialog() {
        Debug.Log("End of the dialog");
        dialogIsDisplayed = false;
        anim.SetBool("IsOpen", false);

        if (actionAtEnd != null)
            actionAtEnd();
    }

    IEnumerator TypeSentence (string sentence)
    {
        dialogText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            dialogText.text += letter;
            yield return null;
        }
    }
}
