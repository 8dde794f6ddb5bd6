using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Movement Direction for the curve of the Shark
/// </summary>
public enum SinusoidalDirectionMovement
{
    FORWARD = 1,
    BACKWARD = -1,
};

public class SharkMovement : MonoBehaviour
{
    /// <summary>
    /// Point at which we Circle Around for Spiral Mode and Shark and Boat patrolling
    /// </summary>
    public Transform FocalObject;

    /// <summary>
    /// Turn on/off Spiral Flag to test
    /// </summary>
    public bool SpiralFlag;

    /// <summary>
    /// Factor to increase distance of the shark from the focal object
    /// </summary>
    public float SpiralFactor = 50f;

    /// <summary>
    /// Minimum Spiral Radius for increasing distance of the shark in spiral mode
    /// </summary>
    public float MinimumSpiralRadius = 5f;

    public float Speed = 50f;

    /// <summary>
    /// XZScale factor used to scale the entire game for better adapatabiilty in future
    /// </summary>
    public static float XZScale = 4f; // This Variable should never be changed, as game has been tested only with this scale.

    private Vector3[] CurvePoints;
    private Ray SharkRay;
    private Vector3 SampleForRotation1;
    private Vector3 SampleForRotation2;

    private SinusoidalDirectionMovement SinusoidalMovementDirection = SinusoidalDirectionMovement.FORWARD;

    /// <summary>
    /// Probability of Jump Attack while circling at any instant
    /// </summary>
    public float JumpAttackOuttaCircleProbability = 0.01f;

    /// <summary>
    /// Probability of Circle movement at any instant
    /// </summary>
    public float CircleMovementOuttaMoveProbability = 0.1f;

    /// <summary>
    /// Probability of Hitting the boat at any instant
    /// </summary>
    public float HitOuttaMoveProbability = 0.01f;

    /// <summary>
    /// Rise of the shark during JumpAttack
    /// </summary>
    public float RiseFrequency = 0.5f;

    /// <summary>
    /// Wait Time During JumpAttack to Attack
    /// </summary>
    public float WaitFactorInJumpAttack = 4f;

    /// <summary>
    /// Probbaility Scale For random seed generation
    /// </summary>
    public int ProbabilityScale = 100;

    /// <summary>
    /// The Height to which shark jumps during the jump Attack
    /// </summary>
    public float SharkJumpHeight = 5f;

    /// <summary>
    /// This Factor defines the distance at which the shark stops jumping while jump Attacking
    /// </summary>
    public float SharkStopDistance = 5f;

    // Use this for initialization
    void Start()
    {
        FocalObject = GameObject.FindGameObjectWithTag("Player").transform;
        SampleForRotation1 = new Vector3();
        SampleForRotation2 = new Vector3();
        CurvePoints = new Vector3[4];
        SharkRay = new Ray(transform.position, transform.forward);
        StartCoroutine("Move");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Coroutine for the background random movement
    /// </summary>
    IEnumerator Move()
    {
        transform.position = new Vector3(transform.position.x, -1.5f, transform.position.z);

        float MinCurveLength = 5f * XZScale;
        float MaxCurveLength = 20f * XZScale;
        float CurvaturePoint = 4.5f * XZScale;
        float DistanceRangeMin = 5f * XZScale;
        float DistanceRangeMax = 20f * XZScale;

        float distance = Mathf.Abs(FocalObject.parent.position.x - transform.position.x);
        LeanTween.moveX(gameObject, FocalObject.parent.position.x, (1 / Speed) * distance);

        yield return new WaitForSeconds((1 / Speed) * distance);

        while (true)
        {

            float initialLength = UnityEngine.Random.Range(MinCurveLength, MaxCurveLength);
            float finalLength = UnityEngine.Random.Range(MinCurveLength, MaxCurveLength);

            finalLength = initialLength;

            RightCurve(CurvaturePoint, UnityEngine.Random.Range(DistanceRangeMin, DistanceRangeMax), initialLength, finalLength);
            yield return new WaitForSeconds((1 / Speed) * (initialLength + finalLength));

            initialLength = UnityEngine.Random.Range(MinCurveLength, MaxCurveLength);
            finalLength = UnityEngine.Random.Range(MinCurveLength, MaxCurveLength);

            finalLength = initialLength;

            LeftCurve(CurvaturePoint, UnityEngine.Random.Range(DistanceRangeMin, DistanceRangeMax), initialLength, finalLength);
            yield return new WaitForSeconds((1 / Speed) * (initialLength + finalLength));

            if (transform.position.z > 400f)
            {
                SinusoidalMovementDirection = SinusoidalDirectionMovement.BACKWARD;
            }
            else if (transform.position.z < -400f)
            {
                SinusoidalMovementDirection = SinusoidalDirectionMovement.FORWARD;
            }

            if (UnityEngine.Random.Range(0, ProbabilityScale) < HitOuttaMoveProbability * ProbabilityScale
                &&
                Vector3.Distance(transform.position, FocalObject.position) > 30f * XZScale)
            {
                LeanTween.cancel(gameObject);
                StartCoroutine("Hit");
                break;
            }
            else
            {
                if (UnityEngine.Random.Range(0, ProbabilityScale) < CircleMovementOuttaMoveProbability * ProbabilityScale)
                {
                    if (transform.position.y >= 1.5f)
                    {
                        LeanTween.cancel(gameObject);
                        SpiralFlag = true;
                        StartCoroutine("Circle");
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Right Curve for randome background movement
    /// </summary>
    /// <param name="curvature"></param>
    /// <param name="initialLength"></param>
    /// <param name="finalLength"></param>
    private void RightCurve(float curvature, float startEndDistance, float initialLength, float finalLength)
    {
        curvature *= (int)SinusoidalMovementDirection;
        startEndDistance *= (int)SinusoidalMovementDirection;
        CurvePoints[0] = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        CurvePoints[1] = new Vector3(transform.position.x + initialLength, transform.position.y, transform.position.z + curvature);
        CurvePoints[2] = new Vector3(transform.position.x + finalLength, transform.position.y, transform.position.z + curvature);
        CurvePoints[3] = new Vector3(transform.position.x, transform.position.y, transform.position.z + startEndDistance);

        LeanTween.move(gameObject, CurvePoints, (1 / Speed) * (initialLength + finalLength)).setOnUpdate(OnUpdateCallback);
    }

    /// <summary>
    /// Left Curve for random background movement
    /// </summary>
    /// <param name="curvature"></param>
    /// <param name="initialLength"></param>
    /// <param name="finalLength"></param>
    private void LeftCurve(float curvature, float startEndDistance, float initialLength, float finalLength)
    {
        curvature *= (int)SinusoidalMovementDirection;
        startEndDistance *= (int)SinusoidalMovementDirection;
        CurvePoints[0] = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        CurvePoints[1] = new Vector3(transform.position.x + (-1 * initialLength), transform.position.y, transform.position.z + curvature);
        CurvePoints[2] = new Vector3(transform.position.x + (-1 * finalLength), transform.position.y, transform.position.z + curvature);
        CurvePoints[3] = new Vector3(transform.position.x, transform.position.y, transform.position.z + startEndDistance);

        LeanTween.move(gameObject, CurvePoints, (1 / Speed) * (initialLength + finalLength)).setOnUpdate(OnUpdateCallback);
    }

    /// <summary>
    /// Coroutine for Circling around the boat after meeting interval circle encounter, 
    /// Spiral modes are turned on in this coroutine
    /// </summary>
    IEnumerator Circle()
    {
        int random = 0;

        while (transform.rotation.y < 1000f)
        {
            SampleForRotation1 = SampleForRotation2;
            SampleForRotation2 = transform.position;
            transform.rotation = Quaternion.LookRotation(SampleForRotation2 - SampleForRotation1, Vector3.up);
            transform.RotateAround(FocalObject.position, Vector3.up, Speed * Time.deltaTime);

            if (SpiralFlag)
            {
                if (Vector3.Distance(FocalObject.parent.position, transform.position) > (transform.collider.bounds.size.x > transform.collider.bounds.size.z ? transform.collider.bounds.size.x : transform.collider.bounds.size.z))
                {
                    transform.Translate(transform.right * (SpiralFactor * Time.deltaTime));
                }
            }

            random = UnityEngine.Random.Range(0, ProbabilityScale);

            if (random < JumpAttackOuttaCircleProbability * ProbabilityScale)
            {
                StartCoroutine("JumpAndAttack");
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Used to move around the boat after background sinusoidal child movement
    /// </summary>
    /// <param name="boatLength">The distance to travel around</param>
    /// <returns></returns>
    IEnumerator MoveAround(float boatLength)
    {
        while (Vector3.Distance(transform.position, FocalObject.parent.position) < boatLength)
        {
            transform.Translate(Vector3.down * Time.deltaTime * Speed);
            yield return null;
        }

        while (Vector3.Distance(transform.position, FocalObject.parent.position) > boatLength
            && transform.position.y < -1.5f)
        {
            transform.Translate(Vector3.up * Time.deltaTime * Speed);
            yield return null;
        }


        yield return null;
    }

    /// <summary>
    /// To keep the child child game objects rooted to the parent shark object
    /// </summary>
    /// <param name="f"></param>
    public void OnUpdateCallback(float f)
    {
        SampleForRotation1 = SampleForRotation2;
        SampleForRotation2 = transform.position;
        Vector3 boatPosition = FocalObject.parent.position;
        boatPosition.Set(boatPosition.x, transform.position.y, boatPosition.z);
        transform.position = Vector3.MoveTowards(transform.position, boatPosition, Speed * Time.deltaTime);

        transform.rotation = Quaternion.LookRotation(SampleForRotation2 - SampleForRotation1, Vector3.up);
        RaycastHit SharkRayHit;
        Bounds bounds = FocalObject.parent.renderer.bounds;
        bounds.Expand(5f * XZScale);
        float boatLength = (bounds.size.x > bounds.size.z) ? bounds.size.x : bounds.size.z;

        if (Vector3.Distance(transform.position, FocalObject.parent.position) < boatLength)
        {
            StopCoroutine("MoveAround");
            StartCoroutine("MoveAround", boatLength);
        }
    }

    /// <summary>
    /// Coroutine for the shark hitting the boat after the shark gets away from teh boat
    /// </summary>
    /// <returns></returns>
    IEnumerator Hit()
    {
        transform.LookAt(FocalObject);

        yield return new WaitForSeconds(3f);

        Vector3 targetPosition = new Vector3(FocalObject.parent.position.x, transform.position.y, FocalObject.parent.position.z);

        while (Vector3.Distance(transform.position, FocalObject.parent.position) > 5f * XZScale)
        {
            transform.position = Vector3.Lerp(transform.position, targetPosition, ((Speed / 10f) * Time.deltaTime));
            yield return null;
        }

        float seaLevel = transform.position.y;

        transform.position = new Vector3(transform.position.x, -5 * XZScale, transform.position.z);

        while (Vector3.Distance(transform.position, FocalObject.parent.position) < 30f * XZScale)
        {
            transform.Translate(Vector3.forward * Speed * Time.deltaTime);
            yield return null;
        }

        while (transform.position.y < seaLevel)
        {
            transform.Translate(Vector3.up * Speed * Time.deltaTime);
            yield return null;
        }

        StartCoroutine("Move");
    }

    /// <summary>
    /// The coroutine for the jump and attack phase of the shark
    /// </summary>
    /// <returns></returns>
    IEnumerator JumpAndAttack()
    {
        Vector3 returnPoint = FocalObject.position;
        returnPoint.Set(returnPoint.x, SharkJumpHeight, returnPoint.z);

        while (Vector3.Distance(transform.position, returnPoint) > SharkStopDistance * XZScale)
        {
            transform.position = Vector3.Lerp(transform.position, returnPoint, 0.009f);
            SampleForRotation1 = SampleForRotation2;
            SampleForRotation2 = transform.position;
            transform.LookAt(FocalObject.position);
            transform.rotation = Quaternion.LookRotation(SampleForRotation2 - SampleForRotation1, transform.up);

            yield return null;
        }

        yield return new WaitForSeconds(WaitFactorInJumpAttack);

        StartCoroutine("FallOffJumpAttack");
    }

    /// <summary>
    /// The coroutine that moves the shark down during the jump attack
    /// </summary>
    /// <returns></returns>
    IEnumerator FallOffJumpAttack()
    {
        Vector3 returnPoint = transform.position + new Vector3(0, -10 * XZScale, 0);

        while (Vector3.Distance(transform.position, returnPoint) > 0.1f)
        {
            transform.position = Vector3.Lerp(transform.position, returnPoint, 0.05f);

            yield return null;
        }

        StartCoroutine("Move");
    }

    /// <summary>
    /// If the shark collides with the boat...attack again..
    /// useful when  shark hit the boat at a wrong point
    /// </summary>
    /// <param name="collider"></param>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "Boat")
        {
            StopCoroutine("Move");
            StopCoroutine("Hit");
            transform.position += transform.forward * 50f;
            SinusoidalMovementDirection = (SinusoidalMovementDirection == SinusoidalDirectionMovement.BACKWARD) ? SinusoidalDirectionMovement.FORWARD : SinusoidalDirectionMovement.BACKWARD;
            StartCoroutine("Move");
        }
    }
}
