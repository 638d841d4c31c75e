using UnityEngine;

/// <summary>
/// Enemy that starts moving once the player is close: flyers chase, walkers run left.
/// </summary>
public class EnnemieController : Character
{
    public bool flying;
    public float playerDistanceBeforStarting = 10f;
    public float attack = 1f;

    public Transform deadCheck;
    public LayerMask deadly;

    public float deadRadius = 0.4f;

    private bool moving;

    private Animator anim;

    // Start is called before the first frame update 
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // FixedUpdate is called every fixed framerate frame
    void FixedUpdate()
    {
        if (!IsAlive())
        {
            return;
        }

        // Once started, moving stays true even if the player moves away.
        if (!moving && CheckCloseToTag("Player", playerDistanceBeforStarting))
        {
            moving = true;
        }

        anim.SetFloat("Speed", Mathf.Abs(maxSpeed));

        // Follow the player
        if (moving && flying && GameObject.FindGameObjectWithTag("Player").GetComponent<CatController>().IsAlive())
        {
            Transform playerTrans = GameObject.FindGameObjectWithTag("Player").transform;

            transform.position = Vector3.MoveTowards(transform.position, playerTrans.position, maxSpeed * Time.deltaTime);

            if (transform.position.x > playerTrans.position.x && !IsFacingRight())
            {
                Flip();
            }
            else if (transform.position.x < playerTrans.position.x && IsFacingRight())
            {
                Flip();
            }
        }

        // Go to the top until he disappears
        else if (moving && flying)
        {
            // With the player dead, flyers rise far upward and leave the screen.
            transform.position =
                Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, transform.position.y + 100000, 0), maxSpeed * Time.deltaTime);
        }

        // Follow the direction if ground or go in one direction if flying
        else if (moving)
        {
            // Walkers always move in negative x, whichever way they face.
            GetComponent<Rigidbody2D>().velocity = new Vector3(-maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
        }

    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
        if (collision.transform.tag == "MovingPlateform")
        {
            transform.parent = collision.transform;
        }

        Debug.Log("Ennemie: Collision Enter");
        // Transfère les dégats au joueur
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log("Ennemie: Collision with player");
            // A hit on the deadCheck area counts as a stomp; flying enemies can only be stomped by
            // an airborne player.
            if (Physics2D.OverlapCircle(deadCheck.position, deadRadius, deadly))
            {
                if ((flying && !GameObject.FindGameObjectWithTag("Player").GetComponent<CatController>().IsGrounded()) || !flying)
                {
                    // Si l'ennemie est en flying et que le joueur ne touche pas le sol
                    ApplyDamage(1, false);
                    anim.SetBool("Alive", IsAlive());
                    return;
                }
            }
            // Otherwise the player is damaged, with the hit side from this enemy's contact point.
            collision.gameObject.GetComponent<CatController>().ApplyDamage(attack,CollisionSide(collision)[HitPosition_RIGHT]);
        }
    }
}
