/*
 * Drives a boss enemy along waypoint paths and through a repeating cycle of attacks on the player.
 * startMovement reads the paths from the children of a parent object, starts the swim animation
 * and calls startAttack, which tweens the boss to y = -20 and only then starts AiLogicRoutine.
 * That loop switches on currentAiState. In Move it steers toward the current waypoint and steps
 * through points and paths in a cycle. Once the player is within attackDistance, it picks the next
 * attack from attackPattern. Each attack state applies damage and animations over timed waits,
 * then sets the state back to Move.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class BossAiScript : MonoBehaviour
{
    /// <summary>
    /// Seconds taken by the opening rise tween in startAttack.
    /// </summary>
    private const float UP_TIME = 5f;
    /// <summary>
    /// Doubled to give the two-second dive before hit and spit attacks.
    /// </summary>
    private const float DOWN_TWEEN_TIME = 1f;
    public BaseSharkScript baseShark;
    public float movementSpeed;
    public float rotationSpeed;
    public float attackDistance;
    public float hitTime;
    public float spitTime;
    public float biteTime;
    public float biteAttackInterval;
    public float biteDamageValue;
    public float hitDamageValue;
    public float spitDamageValue;

    protected enum AiStates
    {
        Idle,
        Move,
        AttackHit,
        AttackSpit,
        AttackBite
    }

    /// <summary>
    /// Index into attackPattern; it wraps to 0 after the last entry.
    /// </summary>
    protected int attackPatternIndex;
    protected AiStates currentAiState = AiStates.Move;
    protected GameObject targetObject;
    protected Transform targetTransform;
    protected float distanceFromTarget;
    public GameObject wayPointParent;
    /// <summary>
    /// Outer list holds one entry per PathN child, and inner lists hold that path's points in
    /// numeric order; savePoints fills it.
    /// </summary>
    protected List<List<PointData>> WayPointList;
    protected int childCounter;
    protected int parentCounter;
    protected List<PointData> currentPointList;
    /// <summary>
    /// Set once an attack starts and cleared only when a path is finished, so at most one attack is
    /// made per pass along a path.
    /// </summary>
    protected bool hasAttacked;
    private int spitCounter;
    /// <summary>
    /// After this many spits the spit attack ends; e.g. with 2, the first spit replays the
    /// animation and the second returns to Move.
    /// </summary>
    private int maxSpitPerAttack = 2;
    public float biteBackTime = 1.84f;
    /// <summary>
    /// Cycle of hit, spit, bite, spit, stored as ints and cast back to AiStates when chosen.
    /// </summary>
    public readonly int[] attackPattern = { (int)AiStates.AttackHit, (int)AiStates.AttackSpit, (int)AiStates.AttackBite, (int)AiStates.AttackSpit };

    void Awake()
    {

    }

    /// <summary>
    /// Must run before the loop starts, because AiLogicRoutine reads targetTransform and
    /// currentPointList; it triggers startAttack itself.
    /// </summary>
    public void startMovement(GameObject wpParent)
    {
        wayPointParent = wpParent;
        targetObject = Methods.getPlayer();
        targetTransform = targetObject.transform;
        savePoints();
        currentPointList = WayPointList[parentCounter];
        baseShark.anim.playAnimation(SnakeAnimator.AnimState.SWIM, true);
        startAttack();
    }

    /// <summary>
    /// Children must be named Path1..PathN and their points 0..M-1 with a PointData each; a name
    /// that does not match leaves FindChild with no transform to take gameObject from.
    /// </summary>
    private void savePoints()
    {
        WayPointList = new List<List<PointData>>();
        for (int i = 0; i < wayPointParent.transform.childCount; i++)
        {
            var parentPoint = wayPointParent.transform.FindChild("Path" + (i + 1)).gameObject;
            var newList = new List<PointData>();
            WayPointList.Add(newList);
            for (int j = 0; j < parentPoint.transform.childCount; j++)
            {
                var currentPoint = parentPoint.transform.FindChild("" + j).gameObject;
                var pointData = currentPoint.GetComponent<PointData>();
                newList.Add(pointData);
            }
        }
    }

    public void startAttack()
    {
        // AiLogicRoutine starts only from this tween's completion callback, so the boss does
        // nothing for the first UP_TIME seconds.
        LeanTween.moveY(gameObject, -20, UP_TIME).setOnComplete(startAiLogic);
    }

    void startAiLogic()
    {
        StartCoroutine("AiLogicRoutine");
    }

    void calculateDistance()
    {
        // Cached once per loop pass and compared against attackDistance to trigger attacks.
        distanceFromTarget = Vector3.Distance(targetTransform.position, transform.position);
    }

    IEnumerator AiLogicRoutine()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            calculateDistance();
            switch (currentAiState)
            {
                case AiStates.Idle:
                    break;
                case AiStates.Move:
                    var targetPos = currentPointList[childCounter].getPos();
                    // A PointData speed of -1 means the point uses this script's default speed.
                    var currentSpeed = currentPointList[childCounter].moveSpeed == -1 ?
                        movementSpeed : currentPointList[childCounter].moveSpeed;
                    var currentRotationSpeed = currentPointList[childCounter].rotSpeed == -1 ?
                        rotationSpeed : currentPointList[childCounter].rotSpeed;
                    //rotate
                    var newRotation = Quaternion.LookRotation(targetPos - transform.position).eulerAngles;
                    // Zeroing the roll keeps the boss level while it turns.
                    newRotation.z = 0;
                    // The turn covers a fraction of the gap on each pass, e.g. rotation speed 2 at
                    // 60 fps moves about 3.3% of the way toward the target.
                    transform.rotation = Quaternion.Slerp(transform.rotation,
                    Quaternion.Euler(newRotation), currentRotationSpeed * Time.deltaTime);
                    //move
                    transform.position += transform.forward * currentSpeed * Time.deltaTime;
                    // Within 2 units the point counts as reached; during the point's delay the
                    // whole loop pauses, so the boss neither moves nor attacks.
                    if (Vector3.Distance(transform.position, targetPos) <= 2f)
                    {
                        yield return new WaitForSeconds(currentPointList[childCounter].delay);
                        childCounter++;
                        if (childCounter == currentPointList.Count)
                        {
                            childCounter = 0;
                            parentCounter++;
                            // Paths repeat in a cycle, e.g. with 3 paths, finishing Path3 sets
                            // parentCounter to 3, which resets to 0.
                            if (parentCounter == WayPointList.Count)
                            {
                                parentCounter = 0;
                            }
                            hasAttacked = false;
                            currentPointList = WayPointList[parentCounter];
                        }
                    }
                    if (!hasAttacked && distanceFromTarget <= attackDistance)
                    {
                        currentAiState = (AiStates)attackPattern[attackPatternIndex];

                        if (currentAiState != AiStates.AttackBite)
                        {
                            // Hit and spit attacks first dive 30 units over two seconds and wait
                            // for the dive to finish; a bite starts from the current height.
                            LeanTween.moveY(gameObject, transform.position.y - 30, DOWN_TWEEN_TIME * 2);
                            yield return new WaitForSeconds(DOWN_TWEEN_TIME * 2);
                        }
                        setAttackStates(currentAiState);
                        hasAttacked = true;
                        attackPatternIndex++;
                        // The index moves on first, so the distance set below applies to the next
                        // attack: 50 if it is a hit, otherwise 110, e.g. after the hit, the next
                        // spit triggers at 110.
                        if (attackPatternIndex == attackPattern.Length)
                        {
                            attackPatternIndex = 0;
                        }
                        if (attackPattern[attackPatternIndex] == (int)AiStates.AttackHit)
                        {
                            attackDistance = 50;
                        }
                        else
                        {
                            attackDistance = 110;
                        }
                    }

                    break;
                case AiStates.AttackHit:
                    // Damage lands a third of hitTime into the attack, and the player shakes for
                    // half of hitTime.
                    yield return new WaitForSeconds(hitTime / 3f);
                    iTween.ShakeRotation(baseShark.getPlayer().gameObject, new Vector3(10, 10, 10), hitTime / 2f);
                    baseShark.getPlayer().setDamage(hitDamageValue, false);
                    yield return new WaitForSeconds(hitTime / 2f);
                    baseShark.anim.playAnimation(SnakeAnimator.AnimState.SWIM, true);
                    currentAiState = AiStates.Move;
                    break;
                case AiStates.AttackSpit:
                    yield return new WaitForSeconds(0.5f);
                    PoolHandler.Instance.spit(baseShark.spitPoint.transform.position,
                        baseShark.getPlayer().transform.position, true);
                    Methods.playSound(baseShark.spitSound);
                    // Damage is applied 0.1 s after the spit effect is launched, not when it
                    // arrives.
                    yield return new WaitForSeconds(0.1f);
                    baseShark.getPlayer().setDamage(spitDamageValue, false);
                    yield return new WaitForSeconds(spitTime);
                    spitCounter++;
                    if (spitCounter == maxSpitPerAttack)
                    {
                        spitCounter = 0;
                        baseShark.anim.playAnimation(SnakeAnimator.AnimState.SWIM, true);
                        currentAiState = AiStates.Move;
                    }
                    else
                    {
                        setAttackStates(AiStates.AttackSpit);
                        currentAiState = AiStates.AttackSpit;
                    } 
                    break;
                case AiStates.AttackBite:
                    // After 1.14 s, attackRoutine deals repeated damage for biteTime and is then
                    // stopped by name, which works because it was started with the string form of
                    // StartCoroutine.
                    yield return new WaitForSeconds(1.14f);
                    StartCoroutine("attackRoutine");
                    iTween.ShakeRotation(baseShark.getPlayer().gameObject, new Vector3(2, 2, 2), biteTime);
                    iTween.ShakeRotation(gameObject, new Vector3(1, 1, 1), biteTime);
                    yield return new WaitForSeconds(biteTime);                  
                    StopCoroutine("attackRoutine");
                    baseShark.anim.playAnimation(SnakeAnimator.AnimState.BITEBACKWARD, false);
                    yield return new WaitForSeconds(biteBackTime);
                    baseShark.anim.playAnimation(SnakeAnimator.AnimState.SWIM, true);
                    currentAiState = AiStates.Move;
                    break;

            }

            yield return Methods._sync(this);
        }

    }

    /// <summary>
    /// Every biteAttackInterval it deals bite damage and plays a random roar; the integer
    /// Random.Range excludes the maximum, so each index is valid. It loops until AiLogicRoutine
    /// stops it.
    /// </summary>
    IEnumerator attackRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(biteAttackInterval);
            baseShark.getPlayer().setDamage(biteDamageValue, false);
            var roarIndex = UnityEngine.Random.Range(0, baseShark.roarSound.Length);
            Methods.playSound(baseShark.roarSound[roarIndex]);
        }
    }

    /// <summary>
    /// Plays the non-looping animation that matches an attack; Idle and Move match no case and play
    /// nothing.
    /// </summary>
    private void setAttackStates(AiStates state)
    {

        switch (state)
        {
            case AiStates.AttackBite:
                baseShark.anim.playAnimation(SnakeAnimator.AnimState.BITEFORWARD, false);
                break;
            case AiStates.AttackHit:
                baseShark.anim.playAnimation(SnakeAnimator.AnimState.ATTACK, false);
                break;
            case AiStates.AttackSpit:
                baseShark.anim.playAnimation(SnakeAnimator.AnimState.SPIT, false);
                break;

        }

    }
}
