/*
 * Moves the object through waypoints that are children of `movePointParent`, looping forever.
 * savePoints must fill `pointList` before the routine runs. The routine then turns the object
 * toward the current point (yaw only) and steps it forward. On arrival it waits that point's delay
 * and moves to the next point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaypointMovementScript : MonoBehaviour
{

    public GameObject movePointParent;
    private List<PointData> pointList;
    public float rotationSpeed;
    public float movementSpeed;
    private int counter = 0;
    private float delay = 0.0f;

    private void savePoints()
    {
        pointList = new List<PointData>();
        for (int i = 0; i < movePointParent.transform.childCount; i++)
        {
            // Children are found by the names "1" to childCount, so list order follows the names,
            // not the hierarchy order.
            PointData point = movePointParent.transform.Find("" + (i + 1)).GetComponent<PointData>();
            pointList.Add(point);

        }
    }

    public void startMovement()
    {
        counter = 0;
       
        StartCoroutine("circularMovement");
        
    }

    public void stopMovement()
    {
        counter = 0;
        StopCoroutine("pointMovementRoutine");
    }

    private IEnumerator pointMovementRoutine()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

            Vector3 targetPos = pointList[counter].getPos();

            Vector3 newRotation = Quaternion.LookRotation(targetPos - transform.position).eulerAngles;
            // Zeroing pitch and roll keeps the object level, turning only around the vertical
            // axis.
            newRotation.x = 0;
            newRotation.z = 0;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(newRotation), rotationSpeed * Time.deltaTime);
            // Moves along the current facing rather than straight at the target, so the path
            // curves as Slerp turns the object.
            transform.position += transform.forward * movementSpeed * Time.deltaTime;

            if (Vector3.Distance(transform.position, targetPos) <= 1f)
            {
                yield return new WaitForSeconds(pointList[counter].delay);
                counter++;
                // Wraps the index, e.g. with 3 points: 0, 1, 2, 0.
                if (counter == pointList.Count)
                {
                    counter = 0;
                }
            }
            // At timescale 1 this yields null and waits one frame; otherwise it waits until
            // GAME_TIMESCALE is back to 1.
            yield return Methods._sync(this);
        }
    }
}
