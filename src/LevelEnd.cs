/*
 * Shows a closing dialog when the player enters the trigger, then reloads the current scene once
 * the dialog ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelEnd : MonoBehaviour
{
    public Dialog dialog;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            Debug.Log("Level is finished!");
            DialogManager dialogManager = FindObjectOfType<DialogManager>();
            // Set before StartDialog so EndLevel runs after the last sentence.
            dialogManager.actionAtEnd = EndLevel;
            dialogManager.StartDialog(dialog);
        }
    }

    void EndLevel()
    {
        Debug.Log("END THE LEVEL");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
