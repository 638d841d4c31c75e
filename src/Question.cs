/*
 * Serializable data for one three-choice question: lead-in sentences, button labels, a reply for
 * each choice, the right choice, the button objects, and the door and bridge.
 */
using UnityEngine;

[System.Serializable]
public class Question
{
    [TextArea(1, 10)]
    public string[] questions;

    [TextArea(1, 10)]
    public string firstChoice;
    
    [TextArea(1, 10)]
    public string secondChoice;
    [TextArea(1, 10)]
    public string thirdChoice;

    [TextArea(1, 10)]
    public string firstSelectedText;

    [TextArea(1, 10)]
    public string secondSelectedText;

    [TextArea(1, 10)]
    public string thirdSelectedText;

    /// <summary>
    /// 1, 2 or 3, matching the First, Second and Third choice handlers.
    /// </summary>
    public int rightAnswer;

    public GameObject objFirstChoice;
    public GameObject objSecondChoice;
    public GameObject objThirdChoice;

    public GameObject door;
    public GameObject bridge;

    public bool done;
}
