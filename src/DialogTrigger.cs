/*
 * Starts its dialog on the scene's DialogManager, leaving actionAtEnd as it is.
 */
using UnityEngine;

public class DialogTrigger : MonoBehaviour
{
    public Dialog dialog;

    public void TriggerDialog() { 
        FindObjectOfType<DialogManager>().StartDialog(dialog);
    }
}
