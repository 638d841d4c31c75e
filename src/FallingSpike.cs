/*
 * Drops the spike when the player enters its trigger by setting its gravity scale to 3.
 */
using UnityEngine;

public class FallingSpike : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            GetComponent<Rigidbody2D>().gravityScale = 3;
        }
    }
}
