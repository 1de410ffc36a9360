/*
 * Steers a computer-controlled player toward the nearest grounded candy. Each physics step,
 * FixedUpdate keeps or replaces targetTranform. getCanMove then probes the eight compass moves
 * with two linecasts each through Exploration. getTheBestMoveDirection picks the open move whose
 * one-frame step lands nearest the target on the ground plane, and Move rotates and translates the
 * body. Update advances the inherited falling, bouncing, sticky and stun states, and FixedUpdate
 * skips steering while falling, bouncing or stunned.
 */
using System.Collections.Generic;
using UnityEngine;

public class Agent : PlayerController
{
    /// <summary>
    /// Current chase target. Exploration treats a linecast that hits this transform as open, so the
    /// agent can walk into the candy it is after.
    /// </summary>
    public Transform targetTranform;

    //Action
    MoveDirection[] agentDirection = new MoveDirection[]{ MoveDirection.Stay ,MoveDirection.Right, MoveDirection.Left,MoveDirection.Up,
                                              MoveDirection.Down,MoveDirection.UpRight,MoveDirection.UpLeft,
                                              MoveDirection.DownRight,MoveDirection.DownLeft };
    /// <summary>
    /// Turns a move into a step on the ground plane. Right and Left are ±X, Up and Down are ±Z, and
    /// diagonals add both, so a diagonal step is about 1.41 long rather than 1. Stay, and any value
    /// not listed, give the zero vector.
    /// </summary>
    private Vector3 getVectorFromMoveDirection(MoveDirection direction)
    {
        Vector3 action = new Vector3(0, 0, 0);
        if (direction == MoveDirection.Stay)
        {
            action = new Vector3(0, 0, 0);
        }
        else if (direction == MoveDirection.Right)
        {
            action = new Vector3(1, 0, 0);
        }
        else if (direction == MoveDirection.Left)
        {
            action = new Vector3(-1, 0, 0);
        }
        else if (direction == MoveDirection.Up)
        {
            action = new Vector3(0, 0, 1);
        }
        else if (direction == MoveDirection.Down)
        {
            action = new Vector3(0, 0, -1);
        }
        else if (direction == MoveDirection.UpRight)
        {
            action = new Vector3(1, 0, 1);
        }
        else if (direction == MoveDirection.UpLeft)
        {
            action = new Vector3(-1, 0, 1);
        }
        else if (direction == MoveDirection.DownRight)
        {
            action = new Vector3(1, 0, -1);
        }
        else if (direction == MoveDirection.DownLeft)
        {
            action = new Vector3(-1, 0, -1);
        }
        return action;
    }
    /// <summary>
    /// Reverse of getVectorFromMoveDirection, matched by Vector3 equality against the nine unit
    /// steps. Any other vector, such as (0.5, 0, 0) or one with a Y part, falls through to Stay.
    /// </summary>
    private MoveDirection getActionFromDirection(Vector3 direction)
    {
        MoveDirection action = MoveDirection.Stay;
        if (direction == new Vector3(0, 0, 0))
        {
            action = MoveDirection.Stay;
        }
        else if (direction == new Vector3(0, 0, 1))
        {
            action = MoveDirection.Up;
        }
        else if (direction == new Vector3(0, 0, -1))
        {
            action = MoveDirection.Down;
        }
        else if (direction == new Vector3(1, 0, 0))
        {
            action = MoveDirection.Right;
        }
        else if (direction == new Vector3(-1, 0, 0))
        {
            action = MoveDirection.Left;
        }
        else if (direction == new Vector3(1, 0, 1))
        {
            action = MoveDirection.UpRight;
        }
        else if (direction == new Vector3(-1, 0, 1))
        {
            action = MoveDirection.UpLeft;
        }
        else if (direction == new Vector3(1, 0, -1))
        {
            action = MoveDirection.DownRight;
        }
        else if (direction == new Vector3(-1, 0, -1))
        {
            action = MoveDirection.DownLeft;
        }
        return action;
    }

    /// <summary>
    /// Offsets origin by half of width at right angles to the move, giving one edge of the body. No
    /// 1 picks one side and any other No picks the opposite side. Example: Right with width 0.79
    /// gives origin ± (0, 0, 0.395). Diagonals shift both axes along the other diagonal, e.g.
    /// UpRight with No 1 adds (−0.395, 0, 0.395). A vector that maps to Stay returns origin
    /// unchanged.
    /// </summary>
    Vector3 getLineCastPosition(Vector3 direction,Vector3 origin,float width,int No)
    {
        Vector3 linecastPosition = origin;
        MoveDirection action = getActionFromDirection(direction);
        if(action == MoveDirection.Stay)
        {
            //Do nothing
        }
        else if(action == MoveDirection.Up)
        {
            if (No == 1)
                linecastPosition += new Vector3(width / 2, 0, 0);
            else
                linecastPosition -= new Vector3(width / 2, 0, 0);
        }
        else if (action == MoveDirection.Down)
        {
            if (No == 1)
                linecastPosition += new Vector3(width / 2, 0, 0);
            else
                linecastPosition -= new Vector3(width / 2, 0, 0);
        }
        else if(action == MoveDirection.Right)
        {
            if (No == 1)
                linecastPosition += new Vector3(0, 0 , width / 2);
            else
                linecastPosition -= new Vector3(0, 0, width / 2);
        }
        else if (action == MoveDirection.Left)
        {
            if (No == 1)
                linecastPosition += new Vector3(0, 0, width / 2);
            else
                linecastPosition -= new Vector3(0, 0, width / 2);
        }
        else if(action == MoveDirection.UpRight)
        {
            if (No == 1)
                linecastPosition += new Vector3(-width / 2, 0, width / 2);
            else
                linecastPosition += new Vector3(width / 2, 0, -width / 2);
        }
        else if(action == MoveDirection.UpLeft)
        {
            if (No == 1)
                linecastPosition += new Vector3(width / 2, 0, width / 2);
            else
                linecastPosition += new Vector3(-width / 2, 0, -width / 2);
        }
        else if(action == MoveDirection.DownRight)
        {
            if (No == 1)
                linecastPosition += new Vector3(width / 2, 0, width / 2);
            else
                linecastPosition += new Vector3(-width / 2, 0, -width / 2);
        }
        else if(action == MoveDirection.DownLeft)
        {
            if (No == 1)
                linecastPosition += new Vector3(-width / 2, 0, width / 2);
            else
                linecastPosition += new Vector3(width / 2, 0, -width / 2);
        }
        return linecastPosition;
    }

    //Find Actions
    MoveDirection[] getCanMove()
    {
        // Stay is seeded first so the returned array is never empty.
        List<MoveDirection> canMove = new List<MoveDirection>();
        canMove.Add(MoveDirection.Stay);
        // agentDirection also lists Stay, which is skipped here because it is already in the list.
        foreach(MoveDirection direction in agentDirection)
        {
            if(direction != MoveDirection.Stay)
            {
                // Exploration returns true for a blocked move, so only open moves are added.
                if(!Exploration(getVectorFromMoveDirection(direction)))
                {
                    canMove.Add(direction);
                }
            }
        }
        // Stay survives only when all eight moves are blocked, so the agent never stands still
        // while any move is open.
        if(canMove.Count > 1)
        {
            canMove.Remove(MoveDirection.Stay);
        }
        return canMove.ToArray();
    }

    /// <summary>
    /// Probes a move with two lines parallel to it, one from each edge of a 0.79-wide body, running
    /// from the current position to position + direction; diagonal probes are therefore about 1.41
    /// long. Returns true when a line hits anything other than targetTranform. Each hit rewrites
    /// the flag, so when both lines hit, the second line decides.
    /// </summary>
    public bool Exploration(Vector3 direction)
    {
        bool isBlocked = false;
        Vector3 position = transform.position;
        RaycastHit hit;

        Vector3 startPosition1 = getLineCastPosition(direction, position, 0.79f, 1);
        Vector3 startPosition2 = getLineCastPosition(direction, position, 0.79f, 2);
        Vector3 endPosition1 = getLineCastPosition(direction, position + direction, 0.79f, 1);
        Vector3 endPosition2 = getLineCastPosition(direction, position + direction, 0.79f, 2);

        if (Physics.Linecast(startPosition1, endPosition1, out hit))
        {
            if (hit.transform == targetTranform)
            {
                isBlocked = false;
            }
            else
            {
                isBlocked = true;
            }
        }
        if (Physics.Linecast(startPosition2, endPosition2, out hit))
        {
            if (hit.transform == targetTranform)
            {
                isBlocked = false;
            }
            else
            {
                isBlocked = true;
            }
        }
        return isBlocked;
    }

    /// <summary>
    /// Predicts where one step of action would leave the agent, with Y zeroed so the comparison
    /// happens on the ground plane. The step is the same unit vector × speed × deltaTime that Move
    /// applies.
    /// </summary>
    Vector3 getPositionByAction(MoveDirection action)
    {
        Vector3 position = new Vector3(gameObject.transform.position.x, 0f, gameObject.transform.position.z);
        position += getVectorFromMoveDirection(action) * speed * Time.deltaTime;
        return position;
    }

    /// <summary>
    /// Picks the allowed move whose predicted position is nearest the target, with both points
    /// flattened to Y 0. The strict comparison keeps the earlier move on ties, in getCanMove's
    /// order, which follows agentDirection: Right before Left, Up before Down.
    /// </summary>
    MoveDirection getTheBestMoveDirection(MoveDirection[] actions)
    {
        MoveDirection bestAction = MoveDirection.Stay;
        // Starting bound; the first real distance replaces it.
        float minDistance = 100000000;

        foreach(MoveDirection action in actions)
        {
            Vector3 position = getPositionByAction(action);
            Vector3 target = new Vector3(targetTranform.position.x, 0f, targetTranform.position.z);
            //distance
            float distance = getDistance(position, target);
            //找到可以讓distance最小的action
            if(minDistance > distance)
            {
                minDistance = distance;
                bestAction = action;
            }
        }

        return bestAction;
    }

    /// <summary>
    /// Uses the raw 3D offset, height included, before handing it to the inherited getDirection.
    /// </summary>
    public Vector3 getDirectionToTarget(Transform target)
    {
        //direction to target
        Vector3 targetDirection = target.position - gameObject.transform.position;
        Debug.Log(targetDirection);
        return getDirection(targetDirection);
    }
    /// <summary>
    /// Steers straight along getDirectionToTarget with no obstacle probing; FixedUpdate calls
    /// MovingToTarget instead.
    /// </summary>
    public void MoveToTarget(Transform target)
    {
        //get direction
        Vector3 direction = getDirectionToTarget(target);
        //Move
        RotateModel(direction);
        // Translate without a Space argument moves along the object's local axes.
        transform.Translate(direction * speed * Time.deltaTime);
    }

    /// <summary>
    /// Probe, choose, then move; FixedUpdate runs this once per physics step for the current
    /// target.
    /// </summary>
    public void MovingToTarget(Transform target)
    {
        MoveDirection[] actions = getCanMove();
        Debug.Log(actions.Length);
        //get the best action
        MoveDirection action = getTheBestMoveDirection(actions);
        Move(action);
    }
    private void Move(MoveDirection action)
    {
        RotateModel(getVectorFromMoveDirection(action));
        // Also moves along local axes, and a diagonal covers about 1.41 times the distance of a
        // straight move per step.
        transform.Translate(getVectorFromMoveDirection(action) * speed * Time.deltaTime);
    }

    /// <summary>
    /// Returns the nearest object tagged Item whose Candy reports onGround, measured with full 3D
    /// positions. Returns null when there are no items or none is on the ground. Every tagged
    /// object must carry a Candy, since its component is read directly.
    /// </summary>
    public Transform getNewTarget()
    {
        //Find all target
        GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
        if(items.Length == 0)
        {
            return null;
        }
        float minDistance = 100000000;
        GameObject nearestCandy = null;
        foreach(GameObject item in items)
        {
            if(item.GetComponent<Candy>().onGround)
            {
                float distance = getDistance(gameObject.transform.position, item.transform.position);
                if (minDistance > distance)
                {
                    minDistance = distance;
                    nearestCandy = item;
                }
            }
        }

        if(nearestCandy == null)
        {
            return null;
        }
        return nearestCandy.transform;
    }


    void FixedUpdate()
    {
        // Before the game starts nothing here runs, not even the name tag.
        if (!GameManager.isGameStart)
        {
            return;
        }
        PlayerName.SetActive(true);

        // The jump flag is cleared on every step once the game has started, even while stunned or
        // falling.
        anim.SetBool("isJump", false);

        // No steering while falling, bounced or stunned; Update advances those states.
        if (isFalling || isBounce || isStun)
        {
            return;
        }
        if(targetTranform != null)
        {
            GameObject targetObject = targetTranform.gameObject;

            // Keep chasing while the candy is grounded. Once it leaves the ground, pick a new
            // target, which may be null and is retried on the next step.
            if (targetObject.GetComponent<Candy>().onGround)
            {
                MovingToTarget(targetTranform);
            }
            else
            {
                targetTranform = getNewTarget();
            }
        }
        else
        {
            targetTranform = getNewTarget();
        }
    }

    /// <summary>
    /// Per-frame timers for the inherited states; unlike FixedUpdate, this runs even before the
    /// game starts.
    /// </summary>
    private void Update()
    {
        if (isFalling)
        {
            Falling();
        }
        if (isBounce)
        {
            Bouncing();
        }
        // The sticky slowdown lasts while splashExplosion exists; once it is gone, speed returns
        // to maxSpeed.
        if (isSticky)
        {
            if (splashExplosion == null)
            {
                speed = maxSpeed;
                isSticky = false;
            }
        }
        if (isStun)
        {
            // Counts stunTime down by frame time and ends the stun once it drops below zero. For
            // example, 1.0 at 60 frames per second ends after about 61 frames.
            if (stunTime < 0)
            {
                SetStunning(false);
                isStun = false;
            }
            else
            {
                stunTime -= Time.deltaTime;
            }
        }
    }
}
