/*
 * Serializable list of sentences that DialogManager shows one at a time.
 */
using UnityEngine;

[System.Serializable]
public class Dialog
{
    [TextArea(1, 10)]
    public string[] sentences;
}
