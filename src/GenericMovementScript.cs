/*
 * Moves an enemy plane or helicopter toward the player and decides when its cannon starts and
 * stops firing. startMovement picks one coroutine by the Movement value, and most of them also
 * start distanceCoroutine to trigger fire. The coroutines share currentDistance, hasRotated,
 * rotationTimer and spinTime as state. Awake must run first so the player reference exists.
 * resetMovement and resetWrapSettings clear that state so a unit can run its pattern again.
 */
using System;
using System.Collections;
using UnityEngine;

public class GenericMovementScript : MonoBehaviour
{
    public enum MovementType
    {
        Straight,
        StraightToLeft,
        StraightToRight,
        Helicopter_Circle,
        UpDown,
        LeftRight,
        PlaneRotate
    }

    /// <summary>
    /// Bounds in seconds for the random length of the PlaneRotate orbit.
    /// </summary>
    private const float MIN_SPIN_TIME = 5f;

    private const float MAX_SPIN_TIME = 8f;

    public static event Action<MovementType> OnStartFiring;

    public GenericCannonScript cannon;

    public bool isCopter;

    public GameObject jetBody;

    public MovementType Movement;

    public float movementSpeed;

    public float circleSpeed;

    /// <summary>
    /// Full 3D distance at which a helicopter stops approaching and begins to circle.
    /// </summary>
    public float copterStopDistance;

    /// <summary>
    /// Distance that starts firing: only along z in distanceCoroutine, but full 3D in
    /// planeCircleCoroutine. startMovement overwrites it with 80 for non-copter units that are not
    /// PlaneRotate.
    /// </summary>
    public float fireDistance;

    public float upDownOffset;

    public float upDownTime;

    public float leftRightOffset;

    public float leftRightTime;

    /// <summary>
    /// Axis for the PlaneRotate orbit around center, which rotates at rotationSpeed degrees per
    /// second.
    /// </summary>
    public Vector3 axis = Vector3.up;

    public float radius = 2f;

    public float radiusSpeed = 0.5f;

    public float rotationSpeed = 30f;

    private GameObject player;

    private int movementId;

    /// <summary>
    /// Kept at 9999 after resets so no loop sees the unit as in range before a real measurement.
    /// The StraightToLeft and StraightToRight loops read it but only distanceCoroutine updates it
    /// for them.
    /// </summary>
    private float currentDistance;

    private bool hasRotated;

    private int startShots;

    private Transform center;

    /// <summary>
    /// Point on the circle of the given radius around center, recomputed on every frame of the
    /// orbit.
    /// </summary>
    public Vector3 desiredPosition;

    private float spinTime;

    private float rotationTimer;

    /// <summary>
    /// The player and center are taken once here, so every later distance and orbit refers to this
    /// player object.
    /// </summary>
    private void Awake()
    {
        player = Methods.getPlayer();
        center = player.transform;
    }

    public void startMovement()
    {
        // A new orbit length of 5 to 8 seconds is drawn on each start, and it is used only by
        // planeCircleCoroutine.
        spinTime = UnityEngine.Random.Range(MIN_SPIN_TIME, MAX_SPIN_TIME);
        currentDistance = 9999f;

        if ( (GenericMovementScript.MovementType.PlaneRotate != Movement) && !isCopter)
        {
            fireDistance = 80f;
        }

        // Coroutines are started by their method name as a string, so renaming any of them makes
        // its pattern stop starting. This happens without a compile error.
        switch (Movement)
        {
            case GenericMovementScript.MovementType.Straight:
                base.StartCoroutine("straightCoroutine");
                break;
            case GenericMovementScript.MovementType.StraightToLeft:
                base.StartCoroutine("straightToLeftCoroutine");
                break;
            case GenericMovementScript.MovementType.StraightToRight:
                base.StartCoroutine("straightToRightCoroutine");
                break;
            case GenericMovementScript.MovementType.Helicopter_Circle:
                base.StartCoroutine("circleCoroutine");
                break;
            case GenericMovementScript.MovementType.UpDown:
                base.StartCoroutine("upDownCoroutine");
                break;
            case GenericMovementScript.MovementType.LeftRight:
                base.StartCoroutine("leftRightCoroutine");
                break;
            case GenericMovementScript.MovementType.PlaneRotate:
                base.StartCoroutine("planeCircleCoroutine");
                break;
        }
    }

    private MovementType getRandomMovement()
    {
        // Range(0, 10) returns an integer from 0 to 9. PlaneRotate gets 6 of the 10 values and
        // four other types get one each. Because 0 to 9 are all covered, the final return is never
        // reached, and Straight and Helicopter_Circle are never chosen here.
        switch (UnityEngine.Random.Range(0, 10))
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            {
                return MovementType.PlaneRotate;
            }
            case 6:
            {
                return GenericMovementScript.MovementType.LeftRight;
            }
            case 7:
            {
                return GenericMovementScript.MovementType.StraightToLeft;
            }
            case 8:
            {
                return GenericMovementScript.MovementType.UpDown;
            }
            case 9:
            {
                return GenericMovementScript.MovementType.StraightToRight;
            }
        }
        return GenericMovementScript.MovementType.Straight;
    }

    /// <summary>
    /// Measures distance only on the z axis, so lateral offset is ignored. For example, player z 0
    /// and unit z 100 gives 100, and that keeps the loop going while fireDistance is 80. It fires
    /// once, then ends.
    /// </summary>
    private IEnumerator distanceCoroutine()
    {
        currentDistance = UnityEngine.Mathf.Abs(player.transform.position.z - base.transform.position.z);
        while (currentDistance > fireDistance)
        {
            yield return new WaitForEndOfFrame();
            currentDistance = UnityEngine.Mathf.Abs(player.transform.position.z - base.transform.position.z);
            yield return Methods._sync(this);
        }
        cannon.planeFire(Movement);
    }

    private IEnumerator straightCoroutine()
    {
        // Aims by yaw only, then flies forward forever at movementSpeed units per second. Firing
        // is left to the separately started distanceCoroutine.
        customLookAt();
        base.StartCoroutine("distanceCoroutine");
        while (true)
        {
            yield return new WaitForEndOfFrame();
            base.transform.position += base.transform.forward * movementSpeed * UnityEngine.Time.deltaTime;
            yield return Methods._sync(this);
        }
    }

    private IEnumerator upDownCoroutine()
    {
        base.StartCoroutine("distanceCoroutine");
        customLookAt();
        // Only jetBody bobs up and down with a ping-pong tween, while the root transform keeps
        // flying straight. That way the bob does not alter the heading.
        LeanTween.moveLocalY(jetBody, jetBody.transform.localPosition.y + upDownOffset, upDownTime).setLoopPingPong().setEase(LeanTweenType.easeInBack);

        while (true)
        {
            yield return new WaitForEndOfFrame();
            base.transform.position += base.transform.forward * movementSpeed * UnityEngine.Time.deltaTime;
            yield return Methods._sync(this);
        }
    }

    private IEnumerator leftRightCoroutine()
    {
        base.StartCoroutine("distanceCoroutine");
        customLookAt();
        // Same as the up-down pattern, but jetBody sways along its local x axis instead.
        LeanTween.moveLocalX(jetBody, jetBody.transform.localPosition.x + leftRightOffset, leftRightTime).setLoopPingPong().setEase(LeanTweenType.easeInBack);

        while (true)
        {
            yield return new WaitForEndOfFrame();
            base.transform.position += base.transform.forward * movementSpeed * UnityEngine.Time.deltaTime;
            yield return Methods._sync(this);
        }
    }

    private IEnumerator straightToLeftCoroutine()
    {
        base.StartCoroutine("distanceCoroutine");
        customLookAt();
        while (true)
        {
            yield return new WaitForEndOfFrame();
            base.transform.position += base.transform.forward * movementSpeed * UnityEngine.Time.deltaTime;
            // The 1-second tween to yaw 15 and roll 15 runs once, the first time distanceCoroutine
            // reports the unit within fireDistance. hasRotated stops it from restarting on every
            // later frame.
            if (!hasRotated && currentDistance < fireDistance)
            {
                hasRotated = true;
                LeanTween.rotate(base.gameObject, new Vector3(0f, 15f, 15f), 1f);
            }
            yield return Methods._sync(this);
        }
    }

    private IEnumerator straightToRightCoroutine()
    {
        base.StartCoroutine("distanceCoroutine");
        customLookAt();
        while (true)
        {
            yield return new WaitForEndOfFrame();
            base.transform.position += base.transform.forward * movementSpeed * UnityEngine.Time.deltaTime;
            if (!hasRotated && currentDistance < fireDistance)
            {
                hasRotated = true;
                // Mirror of the left turn, using negative yaw and roll.
                LeanTween.rotate(base.gameObject, new Vector3(0f, -15f, -15f), 1f);
            }
            yield return Methods._sync(this);
        }
    }

    private IEnumerator circleCoroutine()
    {
        customLookAtCopter();
        // Uses full 3D distance, unlike distanceCoroutine. Height difference therefore also delays
        // the stop.
        currentDistance = Vector3.Distance(player.transform.position, base.transform.position);
        while (currentDistance > copterStopDistance)
        {
            yield return new WaitForEndOfFrame();
            base.transform.position += base.transform.forward * movementSpeed * UnityEngine.Time.deltaTime;
            currentDistance = Vector3.Distance(player.transform.position, base.transform.position);
            yield return Methods._sync(this);
        }
        cannon.hcFire();
        // The unit re-aims after arriving, keeping its pitch, and then orbits the player's
        // position around world up at circleSpeed degrees per second with no end.
        customLookAtCopter();

        while (true)
        {
            yield return new WaitForEndOfFrame();
            base.transform.RotateAround(player.transform.position, Vector3.up, circleSpeed * UnityEngine.Time.deltaTime);
            yield return Methods._sync(this);
        }
    }

    private IEnumerator planeCircleCoroutine()
    {
        currentDistance = Vector3.Distance(player.transform.position, base.transform.position);
        // The approach heading is offset 10 degrees from the player, so the unit does not fly
        // straight at them before its orbit.
        customLookAt(10f);
        while (currentDistance > fireDistance)
        {
            base.transform.position += base.transform.forward * movementSpeed * UnityEngine.Time.deltaTime;
            currentDistance = Vector3.Distance(player.transform.position, base.transform.position);
            yield return new WaitForEndOfFrame();
            yield return Methods._sync(this);
        }
        cannon.planeFire(Movement);

        while (rotationTimer < spinTime)
        {
            yield return new WaitForEndOfFrame();

            rotationTimer += UnityEngine.Time.deltaTime;
            base.transform.RotateAround(center.position, axis, -rotationSpeed * UnityEngine.Time.deltaTime);
            // The heading is taken from atan2 of the unit's world position and not its offset from
            // center. So it matches the orbit tangent only when center sits at the world origin.
            float rotationAngle = UnityEngine.Mathf.Atan2(base.transform.position.z, base.transform.position.x) * Mathf.Rad2Deg;
            base.transform.localEulerAngles = new Vector3(0f, -rotationAngle, 0f);
            // Pulls the unit back toward the ring around center at radiusSpeed units per second.
            // For example, with center at the origin, the unit at (3,0,4) and radius 2,
            // desiredPosition is (1.2,0,1.6).
            desiredPosition = (base.transform.position - this.center.position).normalized * this.radius + this.center.position;
            base.transform.position = Vector3.MoveTowards(base.transform.position, desiredPosition, UnityEngine.Time.deltaTime * this.radiusSpeed);
            yield return Methods._sync(this);
        }
        // After spinTime seconds of orbit, firing stops and the unit flies off along its current
        // forward direction forever.
        cannon.stopFire();

        while (true)
        {
            yield return new WaitForEndOfFrame();
            base.transform.position += base.transform.forward * movementSpeed * UnityEngine.Time.deltaTime;
            yield return Methods._sync(this);
        }
    }

    private void customLookAt()
    {
        base.transform.LookAt(player.transform.position);
        // Pitch and roll are zeroed so the unit stays level and turns only in yaw.
        base.transform.eulerAngles = new Vector3(0f, base.transform.eulerAngles.y, 0f);
    }

    private void customLookAt(float offset)
    {
        base.transform.LookAt(player.transform.position);
        base.transform.eulerAngles = new Vector3(0f, base.transform.eulerAngles.y + offset, 0f);
    }

    private void customLookAtCopter()
    {
        base.transform.LookAt(player.transform.position);
        // Keeps the pitch from LookAt so a helicopter can tilt toward a player at another height,
        // and clears only roll.
        base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x, base.transform.eulerAngles.y, 0f);
    }

    /// <summary>
    /// Clears the shared state and re-aims, but starts no coroutine. Any pattern already running
    /// keeps going.
    /// </summary>
    public void resetMovement()
    {
        rotationTimer = 0f;
        hasRotated = false;
        customLookAt();
        currentDistance = 9999f;
    }

    public void resetWrapSettings()
    {
        rotationTimer = 0f;
        hasRotated = false;
        currentDistance = 9999f;

        // Restarts firing detection for the z-distance patterns. Helicopter_Circle and PlaneRotate
        // measure distance inside their own coroutines.
        if ((GenericMovementScript.MovementType.Helicopter_Circle != Movement) && (GenericMovementScript.MovementType.PlaneRotate != Movement))
        {
            base.StartCoroutine("distanceCoroutine");
        }

        if (GenericMovementScript.MovementType.PlaneRotate == Movement)
        {
            // Stopping by name before restarting means the PlaneRotate pattern starts over from
            // its approach phase. It uses the spinTime chosen in startMovement and the zeroed
            // rotationTimer.
            base.StopCoroutine("planeCircleCoroutine");
            base.StartCoroutine("planeCircleCoroutine");
        }
        else
        {
            customLookAt();
        }
    }
}
