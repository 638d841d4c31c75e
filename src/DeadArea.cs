/*
 * Destroys objects tagged Ennemie that enter the trigger, without calling Character.Die.
 */
using UnityEngine;

public class DeadArea : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Ennemie")
        {
            Debug.Log("DeadArea: Ennemie dead destroyed");
            Destroy(collider.gameObject);
        }
    }
}
