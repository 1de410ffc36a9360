/*
 * Drives one player character: it reads that player's axes and jump button while the match runs,
 * moves and turns the model, and handles jumping, knock-back, slowing and stun. Walking runs in
 * FixedUpdate and only while the player is grounded, not bouncing and not stunned. A jump stores a
 * horizontal direction that Falling follows every frame until a "Ground" collision clears
 * isFalling. Collisions send item points to GameManager and knock other players or agents aside,
 * while the sticky and stun states are cleared in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    public float maxSpeed;
    public float speed;
    public float jumpHeight;
    public GameObject model;
    public int PlayerNumber;
    public bool isFalling;
    public bool isBounce = false;
    public bool isSticky;
    public Rigidbody rb;

    private Vector3 direction = Vector3.zero;
    private Vector3 bouncePosition;
    private float bounceSpeed;

    public bool isStun;
    public float MaxStunTime;
    public float stunTime;

    public GameObject splashExplosion;
    public GameObject stunFX;

    //Animation
    public Animator anim;

    public GameObject PlayerName;
    

    /// <summary>
    /// Returns the unit vector in the XZ plane that points the way of the input, with y dropped.
    /// For example, (-1,0,1) has angle π - π/4 = 3π/4 and becomes about (-0.707,0,0.707); a zero
    /// input returns zero.
    /// </summary>
    public static Vector3 getDirection(Vector3 input)
    {
        float norm = Mathf.Sqrt(Mathf.Pow(input.x, 2) + Mathf.Pow(input.z, 2));
        float angle = 0;

        if (input.x == 0 && input.z == 0)
        {
            return Vector3.zero;
        }

        if (input.x >= 0)
        {
            angle = Mathf.Asin(input.z / norm);
        }
        else if (input.x < 0)
        {
            angle = Mathf.Asin(input.z / norm) * (-1) + Mathf.PI;
        }
        
        float x = Mathf.Cos(angle);
        float z = Mathf.Sin(angle);

        Vector3 result = new Vector3(x, 0, z);

        return result;
    }

    /// <summary>
    /// Gives the angle in radians from +X toward +Z, within -π/2 to 3π/2. Asin covers the right
    /// half, and for negative x the result is mirrored by subtracting it from π.
    /// </summary>
    public static float getAngle(Vector3 input)
    {
        float norm = Mathf.Sqrt(Mathf.Pow(input.x, 2) + Mathf.Pow(input.z, 2));
        float angle = 0;

        if (input.x == 0 && input.z == 0)
        {
            return 0;
        }

        if (input.x >= 0)
        {
            angle = Mathf.Asin(input.z / norm);
        }
        else if (input.x < 0)
        {
            angle = Mathf.Asin(input.z / norm) * (-1) + Mathf.PI;
        }

        return angle;
    }

    public static float getDistance(Vector3 origin, Vector3 destination)
    {
        float distance = Mathf.Sqrt(Mathf.Pow(destination.x - origin.x, 2) + Mathf.Pow(destination.z - origin.z, 2));
        return distance;
    }

    /// <summary>
    /// Called from FixedUpdate, where Time.deltaTime gives the fixed step, so speed is in units per
    /// second. Translate moves along this object's own axes, while RotateModel turns only the child
    /// model.
    /// </summary>
    public void Movement(Vector3 movement)
    {
        Vector3 direction = getDirection(movement);

        RotateModel(direction);

        transform.Translate(direction * speed * Time.deltaTime);
        // Set animation
        
        anim.SetBool("isMove", true);
       
    }

    public void RotateModel(Vector3 moveDirection)
    {
        float angle = getAngle(moveDirection);

        angle = (180 * angle) / Mathf.PI;

        // Converts the math angle to a Unity yaw: input toward +Z (90°) gives yaw 0, facing
        // forward, and input toward +X (0°) gives yaw 90.
        model.transform.eulerAngles = new Vector3(0, 90 - angle, 0);

    }

    public void Jump()
    {
        Debug.Log("Jump!");
        rb.velocity += jumpHeight * Vector3.up;
        isFalling = true;

        // Only players 1 and 2 set a new direction from their axes; any other number keeps the
        // last stored direction for the airborne drift.
        if (PlayerNumber == 1)
        {
            Vector3 inputDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            direction = getDirection(inputDirection);
        }

        if (PlayerNumber == 2)
        {
            Vector3 inputDirection = new Vector3(Input.GetAxis("Horizontal2"), 0, Input.GetAxis("Vertical2"));
            direction = getDirection(inputDirection);
        }
    }

    /// <summary>
    /// Called in each Update while isFalling, carrying the player along the direction stored at the
    /// jump until a "Ground" collision ends the drift.
    /// </summary>
    public void Falling()
    {
        transform.Translate(direction * speed * Time.deltaTime);
    }

    /// <summary>
    /// Used on hitting "Cube": a small upward kick and a reversed drift direction send the airborne
    /// player back the way it came.
    /// </summary>
    public void Reflection()
    {
        rb.velocity += 1f * Vector3.up;
        direction = direction * -1 ;
    }

    public void Reflex(Vector3 _direction)
    {
        // Adds velocity along the given direction at twice the walking speed, for example 10 units
        // per second when speed is 5.
        rb.velocity += _direction * (speed * 2);

        Debug.Log(rb.velocity);    
    }

    public void SetBouncing(Vector3 direction, float speed)
    {
        // The target is the current XZ position pushed direction * speed away: from (2,?,3), with
        // direction (1,0,0) and speed 4, it is (6,0,3). Callers set isBounce first, Update calls
        // Bouncing while it stays true, and BouncingTime clears it one second later.
        bouncePosition = new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z) + (direction * speed);
        bounceSpeed = speed;

        Bouncing();

        StartCoroutine(BouncingTime());
    }

    IEnumerator BouncingTime()
    {
        yield return new WaitForSeconds(1f);

        isBounce = false;
    }

    public void Bouncing()
    {
        float fixY = 0.5604925f;
        Vector3 currentPosition  = new Vector3(gameObject.transform.position.x, fixY, gameObject.transform.position.z);
        
        // With t = 2 * deltaTime, each frame covers a fixed share of the remaining gap, about 3%
        // at 60 frames per second, so the slide eases out and may not reach the target before
        // isBounce ends.
        Vector3 targetPos = Vector3.Lerp(currentPosition, bouncePosition, Time.deltaTime * 2);

        gameObject.transform.position = targetPos;
    }

    public void OnSticky(bool status)
    {
        isSticky = status;

        if (isSticky)
        {
            // A fixed crawl speed while inside a splash; leaving restores maxSpeed, so maxSpeed
            // must hold the normal speed.
            speed = 0.5f;
        }
        else
        {
            speed = maxSpeed;
        }
        
    }

    public void SetStunning(bool status)
    {
        isStun = status;
        stunFX.SetActive(status);

        // The timer is refilled both when a stun starts and when it ends, so each new stun lasts
        // the full MaxStunTime.
        stunTime = MaxStunTime;

        if (status)
        {
            LeanTween.rotateAround(stunFX, Vector3.up, 360, 2f);
            
        }

        anim.SetBool("isStun", status);

    }

    public void ReBorn()
    {
        gameObject.transform.position = new Vector3(0, 4f, 0);
    }

    public void OnCollectEffect()
    {
        GameObject effectObj = Resources.Load<GameObject>("FX_LightPickItem");
        GameObject effect
            = Instantiate(effectObj, effectObj.transform.position, effectObj.transform.rotation);
        effect.transform.SetParent(gameObject.transform);
        effect.transform.localPosition = Vector3.zero;
    }
    
    void Start()
    {
        // Plays the waiting jump animation until FixedUpdate sees the match start and turns it
        // off.
        anim.SetBool("isJump", true);
    }

    void FixedUpdate()
    {

        
        if (!GameManager.isGameStart)
        {
            return;
        }

        PlayerName.SetActive(true);
        // Ready Animation Jump
        anim.SetBool("isJump", false);

        // Player 1 reads the Horizontal and Vertical axes and player 2 reads the ones ending in 2;
        // any other number gets no input here.
        if (PlayerNumber == 1)
        {
            if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
            {
                Vector3 inputDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                if (!isFalling && !isBounce && !isStun)
                {
                    Movement(inputDirection);
                }
                
            }
            else
            {

                anim.SetBool("isMove", false);
            }
        }
        else if (PlayerNumber == 2)
        {
            if (Input.GetAxis("Horizontal2") != 0 || Input.GetAxis("Vertical2") != 0)
            {
                Vector3 inputDirection = new Vector3(Input.GetAxis("Horizontal2"), 0, Input.GetAxis("Vertical2"));
                
                if (!isFalling && !isBounce && !isStun)
                {
                    Movement(inputDirection);
                }
            }
            else
            {
                
                anim.SetBool("isMove", false);
            }
                
        }
    }

    private void Update()
    {
        // A button is down for one rendered frame, which may run no physics step, so jumps are
        // read here and not in FixedUpdate.
        if (GameManager.isGameStart && PlayerNumber == 1 && Input.GetButtonDown("Jump") && !isFalling && !isStun)
        {
            Jump();
        }

        if (GameManager.isGameStart && PlayerNumber == 2 && Input.GetButtonDown("Jump2") && !isFalling && !isStun)
        {
            Jump();
        }

        if (isFalling)
        {
            Falling();
        }

        if (isBounce)
        {
            Bouncing();
        }

        if (isSticky)
        {
            // Unity's == reports a destroyed object as null, so speed comes back here once the
            // splash that slowed the player is gone.
            if (splashExplosion == null)
            {
                speed = maxSpeed;
                isSticky = false;
            }
        }


        if (isStun)
        {
            // SetStunning(false) hides the effect, stops the stun animation and refills stunTime
            // for the next stun.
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
    void OnCollisionEnter(Collision other)
    {
        // Cube detect
        if (other.gameObject.name == "Cube")
        {
            Reflection();
        }

        // Each item touched is destroyed and adds one point for this player through GameManager,
        // which ignores the point unless the match is running.
        if (other.gameObject.tag == "Item")
        {
            Debug.Log("Collect!!");
            OnCollectEffect();
            Destroy(other.gameObject);
            GameManager.Instance.UpdateScore(PlayerNumber, 1);
        }

        // Bouncing detect
        if (other.gameObject.tag == "Player" || other.gameObject.tag =="Agent")
        {
            bool isPlayer = other.gameObject.tag == "Player";
          
            // Get other player
            PlayerController otherPlayer = other.gameObject.GetComponent<PlayerController>();
            Agent otherAgent = other.gameObject.GetComponent<Agent>();

            // Only the airborne side acts: it pushes the grounded one along its own drift at its
            // own speed and then sets its own drift to zero. The pushed side's isBounce check
            // stops a knock-back from restarting in the middle of a slide.
            if (isFalling && !otherPlayer.isFalling)
            {
                // bouncing when other not falling or bouncing
                if (isPlayer && !otherPlayer.isFalling)
                {
                    // check bouncing
                    if (!otherPlayer.isBounce)
                    {
                        otherPlayer.isBounce = true;
                        otherPlayer.SetBouncing(direction, speed);

                        direction = Vector3.zero;
                    }

                }
                else if (!isPlayer && !otherAgent.isFalling && !otherAgent.isBounce)
                {
                    otherAgent.isBounce = true;
                    otherAgent.SetBouncing(direction, speed);

                    direction = Vector3.zero;
                }
            }
            else
            {
                // double falling
                if (isFalling && otherPlayer.isFalling)
                {
                    // player vs player
                    if (isPlayer && otherPlayer.isFalling)
                    {
                        // When two airborne players meet, each handles its own collision and
                        // bounces back along its reversed drift, so the pair separate.
                        isBounce = true;
                        SetBouncing(direction * (-1), speed);
                    }
                    else if (!isPlayer && !otherAgent.isFalling)
                    {
                        isBounce = true;
                        SetBouncing(direction * (-1), speed);
                    }
                }


            }

            
        }
        
        if (other.gameObject.name == "Ground")
        {
            // Landing ends the drift in Update and lets FixedUpdate move the player and Update
            // jump again.
            isFalling = false;

        }
        

    }
}
