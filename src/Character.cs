/*
 * Base for the cat, the alien and the enemies: holds life, facing and alive state, and handles
 * damage, death, flipping and tag-distance checks. Die clears alive, which the subclasses' update
 * methods check before doing anything. Touching an object tagged MovingPlatform parents the
 * character to it so it rides along. IceFloor triggers set or clear icy.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    // Position of the colliding object
    public static int HitPosition_RIGHT = 0;
    /// <summary>
    /// Indices into the array CollisionSide returns: 0 is right, 1 is top.
    /// </summary>
    public static int HitPosition_TOP = 1;

    public bool icy;
    public float maxSpeed = 10f;
    public float jumpForce = 300;
    public float iceForce = 20f;
    public float lifePoint = 1f;

    private bool alive = true;
    private bool facingRight = true;

    // Position indique la postion qu'a l'objet qui collision le premier,
    // par exemple sur l'axe des X: true = droite , false = gauche
    protected bool[] CollisionSide(Collision2D collision)
    {
        // Uses only the first contact point, measured against the centre of this collider's
        // bounds. A point level with the centre counts as left or bottom.
        Vector3 point = collision.contacts[0].point;
        Vector3 center = GetComponent<Collider2D>().bounds.center;
        
        bool right = point.x > center.x;
        bool top = point.y > center.y;

        Debug.Log("CollisionSide: Right: " + right + " ; Top: " + top);

        // Retourne les positions en booleen
        return new bool[2] { right, top };
    }

    /// <summary>
    /// True as soon as any object with the tag is within minimumDistance, inclusive; false when
    /// none exist.
    /// </summary>
    protected bool CheckCloseToTag(string tag, float minimumDistance)
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag(tag);

        for (int i =0; i < gos.Length; i++)
        {
            if (Vector3.Distance(transform.position, gos[i].transform.position) <= minimumDistance)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsAlive()
    {
        return alive;
    }

    public bool IsFacingRight()
    {
        return facingRight;
    }

    public virtual void ApplyDamage(float damage, bool isRight) { 
        lifePoint -= damage;
        // isRight pushes towards positive x.
        float direction = isRight ? jumpForce : -jumpForce;
        
        // Dies at zero or below; otherwise knocked up and away, right when isRight, by jumpForce /
        // 1.3 on both axes, e.g. 300 / 1.3 ≈ 230.8.
        if (lifePoint <= 0)
        {
            Die();
        }
        else
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(direction / 1.3f, jumpForce / 1.3f));
        }

        
    }

    public virtual void Die()
    {
        Debug.Log("Character: Die");

        alive = false;

        // Flip the object upside down
        Vector3 ls = transform.localScale;
        ls.y *= -1;
        transform.localScale = ls;

        Collider2D[] cols = GetComponents<Collider2D>();
        // Triggers let the body drop through the level after the upward push below.
        foreach (Collider2D col in cols)
            col.isTrigger = true;

        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));
        GetComponent<Rigidbody2D>().gravityScale = 1;
    }

    protected void Flip()
    {
        // facingRight follows the sign of the x scale, so both change together.
        facingRight = !facingRight;
        Vector3 ls = transform.localScale;
        ls.x *= -1;
        transform.localScale = ls;
    }

    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "MovingPlatform")
        { 
            transform.parent = collision.transform;
        }
    }

    protected virtual void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "MovingPlatform")
        {
            transform.parent = null;
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceFloor")
        {
            // icy switches CatController to force-based sliding while grounded.
            icy = true;
        }
    }

    protected virtual void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceFloor")
        {
            icy = false;
        }
    }
}
