/*
 * Patrols a character between waypoints in a loop. The first time the player comes within
 * distanceForDialog, it stops, faces the player and opens its dialog. FixedUpdate does nothing
 * while isChoosingPath or isTalking is set. Reaching a waypoint starts ChooseNewPath, which
 * pauses, moves to the next point and clears isChoosingPath. DialogFinished runs when the dialog
 * closes: it marks the talk done, hides the door if one is set and resumes the patrol.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Alien : Character
{
    public int distanceForDialog = 7;
    public Dialog dialog;

    public Transform currentPoint;
    public Transform[] points;

    public GameObject door;

    /// <summary>
    /// Index of the current target in points; Start reads it as the first target.
    /// </summary>
    public int pointSelection;
    private Animator anim;

    private bool isChoosingPath;
    private bool isTalking;
    private bool talked;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        currentPoint = points[pointSelection];
        
    }

    // FixedUpdate is called at a fixed time
    void FixedUpdate()
    {
        
        
        // isChoosingPath covers the pause at a waypoint, and isTalking lasts until DialogFinished
        // runs.
        if (isChoosingPath || isTalking)
        {
            return;
        }

        // talked makes the dialog fire only once; after it, the alien just keeps patrolling. While
        // another dialog is open, it keeps patrolling and talks once that one is closed.
        if (CheckCloseToTag("Player", distanceForDialog) && !talked && !DialogManager.dialogIsDisplayed)
        {
            DialogManager dialogManager = FindObjectOfType<DialogManager>();
            // No dialog is open, so no other caller's callback is overwritten.
            dialogManager.actionAtEnd = DialogFinished;
            dialogManager.StartDialog(dialog);
            isTalking = true;

            anim.SetFloat("Speed", 0);
            Transform playerTrans = GameObject.FindGameObjectWithTag("Player").transform;

            // Turns to face the player: right when the player's x is greater, left when it is
            // smaller, unchanged when equal.
            if (transform.position.x > playerTrans.position.x && IsFacingRight())
            {
                Flip();
            }
            else if (transform.position.x < playerTrans.position.x && !IsFacingRight())
            {
                Flip();
            }

            return;
        }

        anim.SetFloat("Speed", 1);
        transform.position = 
            Vector3.MoveTowards(transform.position, currentPoint.position, maxSpeed * Time.deltaTime);

        if (transform.position.x > currentPoint.position.x && IsFacingRight())
        {
                Flip();
        }

        else if (transform.position.x < currentPoint.position.x && !IsFacingRight()) 
        {
                Flip();
        }

        // Only x is compared. MoveTowards lands exactly on the target once it is within one step,
        // and a point straight above or below counts as reached at once.
        if (transform.position.x == currentPoint.position.x)
        {
            anim.SetFloat("Speed", 0);
            isChoosingPath = true;
            StartCoroutine(ChooseNewPath());
        }

    }

    private void DialogFinished()
    {
        isChoosingPath = true;
        talked = true;
        isTalking = false;
        if (door)
            door.SetActive(false);
        StartCoroutine(ChooseNewPath());
    }

    private IEnumerator ChooseNewPath()
    {
        // Float Random.Range includes both ends, so the pause lasts from 0 to 4 seconds.
        yield return new WaitForSeconds(Random.Range(0.0f,4.0f));

        pointSelection++;

        if (pointSelection == points.Length)
        {
            pointSelection = 0;
        }

        currentPoint = points[pointSelection];

        isChoosingPath = false;
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "MovingPlatform")
        {
            // Waypoints are reparented too, so the patrol route travels with the platform.
            transform.parent = collision.transform;
            foreach (Transform t in points)
            {
                t.parent = collision.transform;
            }
            
        }
    }

    protected override void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "MovingPlatform")
        {
            transform.parent = null;
            foreach (Transform t in points)
            {
                t.parent = null;
            }
        }
    }
}
