/*
 * Runs a question in the dialog box. StartQuestion queues its lead-in sentences, and the continue
 * button steps through them through DisplayNextQuestion. When they run out, the three choice
 * buttons get their labels and appear, and the continue button hides. A choice handler hides the
 * buttons, hides the door on a right answer or the bridge on a wrong one, and marks the question
 * done. It then queues that choice's reply, which DisplayNextSentence shows before the box closes
 * on the next click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestionManager : MonoBehaviour
{
    public Text dialogText;
    public Animator anim;
    public Button continueButton;

    private Queue<string> sentences;
    /// <summary>
    /// The question in progress; the choice handlers read it, so they rely on StartQuestion running
    /// first.
    /// </summary>
    private Question question;

    // Start is called before the first frame update
    void Start()
    {
        sentences = new Queue<string>();
    }

    public void StartQuestion(Question question)
    {
        // Answered questions are ignored, so the trigger calling this each physics step does not
        // reopen them.
        if (question.done)
        {
            return;
        }

        Debug.Log("Starting question");
        anim.SetBool("IsOpen", true);

        this.question = question;

        sentences.Clear();
        continueButton.onClick.RemoveAllListeners();
        foreach (string sentence in question.questions)
        {
            sentences.Enqueue(sentence);
        }
        continueButton.onClick.AddListener(DisplayNextQuestion);
        DisplayNextQuestion();
    }

    public void DisplayNextSentence()
    {
        Debug.Log("Displaying next sentence");
        if (sentences.Count == 0)
        {
            EndDialog();
            return;
        }

        // Shares DialogManager's static flag, so Alien and DialogManager see the box as open.
        DialogManager.dialogIsDisplayed = true;
        string sentence = sentences.Dequeue();
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    public void DisplayNextQuestion()
    {
        Debug.Log("Displaying next question");
        if (sentences.Count == 0)
        {
            // Set up all choice
            question.objFirstChoice.GetComponentInChildren<Text>().text = question.firstChoice;
            question.objSecondChoice.GetComponentInChildren<Text>().text = question.secondChoice;
            question.objThirdChoice.GetComponentInChildren<Text>().text = question.thirdChoice;

            // Turn on Choice Objects
            question.objFirstChoice.SetActive(true);
            question.objSecondChoice.SetActive(true);
            question.objThirdChoice.SetActive(true);

            // Turn off the continue button
            continueButton.gameObject.SetActive(false);
            // The hidden button is left with no listeners until ChoiceDone rewires it.
            continueButton.onClick.RemoveAllListeners();
            
            return;
        }

        DialogManager.dialogIsDisplayed = true;
        string sentence = sentences.Dequeue();
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    public void FirstChoiceSelected() {
        ChoiceDone(question.rightAnswer == 1);

        // The reply shows at once; the next click finds the queue empty and closes the box.
        sentences.Enqueue(question.firstSelectedText);
        DisplayNextSentence();
    }

    public void SecondChoiceSelected()
    {
        ChoiceDone(question.rightAnswer == 2);

        sentences.Enqueue(question.secondSelectedText);
        DisplayNextSentence();
    }

    public void ThirdChoiceSelected()
    {
        ChoiceDone(question.rightAnswer == 3);

        sentences.Enqueue(question.thirdSelectedText);
        DisplayNextSentence();
    }

    // To remove/change path depending on the answer
    private void ChoiceDone(bool isRight)
    {
        question.objFirstChoice.SetActive(false);
        question.objSecondChoice.SetActive(false);
        question.objThirdChoice.SetActive(false);

        continueButton.gameObject.SetActive(true);
        continueButton.onClick.AddListener(DisplayNextSentence);

        // Either way the question is marked done, so it cannot be retried.
        if (isRight)
        {
            question.door.SetActive(false);
        }
        else
        {
            question.bridge.SetActive(false);
        }

        question.done = true;
    }

    void EndDialog()
    {
        Debug.Log("End of the dialog");
        // Unlike DialogManager, no callback runs when the box closes.
        DialogManager.dialogIsDisplayed = false;
        anim.SetBool("IsOpen", false);
    }

    IEnumerator TypeSentence(string sentence)
    {
        dialogText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            dialogText.text += letter;
            yield return null;
        }
    }
}
