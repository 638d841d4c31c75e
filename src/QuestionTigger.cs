/*
 * Each physics step, starts its question when something on mask is within 0.2 units of boxCheck
 * and no dialog is showing.
 */
using UnityEngine;

public class QuestionTigger : MonoBehaviour
{
    public Question question;

    public Transform boxCheck;
    public LayerMask mask;

    private void FixedUpdate()
    {
        float boxRadius = 0.2f;
        if (Physics2D.OverlapCircle(boxCheck.position, boxRadius, mask)
            && !DialogManager.dialogIsDisplayed)
        {
            FindObjectOfType<QuestionManager>().StartQuestion(question);
        }
    }

}
