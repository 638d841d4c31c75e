/*
 * Calls Die on a live object tagged Player or Ennemie that enters the trigger. Dead ones are
 * skipped so death runs once.
 */
using UnityEngine;

public class DeadlyArea : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player" || collider.tag == "Ennemie")
        {
            if (collider.gameObject.GetComponent<Character>().IsAlive())
            {
                collider.gameObject.GetComponent<Character>().Die();
            }
        }
    }
}
