/*
 * Keeps the camera at its starting x and z offset from the player each frame, after movement.
 * Holding down lets the view scroll down instead of tracking the player's height.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player;
    public float cameraSpeed = 5;

    private Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        offset = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (!player.GetComponent<CatController>().IsAlive())
        {
            return;
        }

        if (Input.GetAxis("Vertical") < 0)
        {
            // Sinks at cameraSpeed per second until it is no longer above the player's y minus 3.
            if (transform.position.y > player.transform.position.y - 3)
                transform.position -= transform.up * Time.deltaTime * cameraSpeed;
        }
        else
        {
            transform.position = new Vector3(player.transform.position.x - 5 + offset.x, player.transform.position.y + offset.y, player.transform.position.z + offset.z);
        }

        transform.position = new Vector3(player.transform.position.x + offset.x, transform.position.y, player.transform.position.z + offset.z);
    }
}
