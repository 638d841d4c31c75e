/*
 * Moves the platform object through a looping list of points at moveSpeed, pausing pauseTime
 * seconds at each. isChoosingPath halts movement while ChooseNewPath waits; ChooseNewPath then
 * advances the index and wraps to 0 after the last point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingPlateform : MonoBehaviour
{
    public GameObject plateform;
    public float moveSpeed = 1;

    public Transform currentPoint;
    public Transform[] points;

    public float pauseTime;

    public int pointSelection;

    private bool isChoosingPath;

    // Start is called before the first frame update
    void Start()
    {
        currentPoint = points[pointSelection];
    }

    // FixedUpdate is called every fixed framerate frame
    void FixedUpdate()
    {
        if (isChoosingPath) {
            return;
        }

        plateform.transform.position = Vector3.MoveTowards(plateform.transform.position, currentPoint.position, moveSpeed * Time.deltaTime);

        // Unity's Vector3 equality is approximate, and MoveTowards lands exactly on the target
        // within one step, so arrival is caught.
        if (plateform.transform.position == currentPoint.position)
        {
            isChoosingPath = true;
            StartCoroutine(ChooseNewPath());
        }
    }

    private IEnumerator ChooseNewPath()
    {
        yield return new WaitForSeconds(pauseTime);

        pointSelection++;

        if (pointSelection == points.Length)
        {
            pointSelection = 0;
        }

        currentPoint = points[pointSelection];

        isChoosingPath = false;
    }
}
