/*
 * Moves the player from input: Update handles the space-bar jump, and FixedUpdate refreshes the
 * ground check, animator values, horizontal movement and facing. On ice while grounded, a force is
 * added so the cat slides; otherwise velocity is set directly. Dying restarts the scene after
 * three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CatController : Character
{
    public Transform groundCheck;
    public LayerMask ground;

    private Animator anim;

    private bool grounded;

    private float groundRadius = 0.2f;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsAlive())
        {
            return;
        }
        
        // grounded comes from the last FixedUpdate. GetKeyDown is read in Update because it is
        // true for only one frame.
        if (grounded && Input.GetKeyDown(KeyCode.Space))
        {
            anim.SetBool("Ground", false);
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));
        }
    }

    // FixedUpdate is called every fixed framerate frame
    void FixedUpdate()
    {
        if (!IsAlive())
        {
            return;
        }

        // Grounded when any collider on the ground layer lies within groundRadius of groundCheck.
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, ground);

        float speed = Input.GetAxis("Horizontal");

        anim.SetFloat("Speed", Mathf.Abs(speed));
        anim.SetFloat("vSpeed", GetComponent<Rigidbody2D>().velocity.y);
        anim.SetBool("Ground", grounded);

        if (icy && grounded)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(speed * iceForce, 0));
        }
        else
        {
            // Keeps the vertical velocity so gravity and jumps still act; input 0.5 with maxSpeed
            // 10 gives 5 units per second.
            GetComponent<Rigidbody2D>().velocity = new Vector2(speed * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
        }


        if (speed > 0 && !IsFacingRight())
        {
            Flip();
        }
        else if (speed < 0 && IsFacingRight())
        {
            Flip();

        }
    }

    public bool IsGrounded()
    {
        return grounded;
    }

    public override void Die()
    {
        base.Die();

        Debug.Log("Player: Die");

        // RESTART THE LEVEL AFTER 3 SEC
        StartCoroutine(Dead());
    }

    private IEnumerator Dead()
    {
        yield return new WaitForSeconds(3);

        // Destroys only this component, then reloads the active scene by build index.
        Destroy(this);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
