/*
 * A physics-driven item that can be launched forward and is then braked by growing drag until it
 * stops.
 */
using UnityEngine;

public class ItemController : MonoBehaviour
{
    [SerializeField]
    public float speed = 600f;
    [SerializeField]
    public float jumpHeight = 5f;

    private Vector3 direction;

    public Rigidbody rb;
    public GameObject model;

    public bool isFalling;
    public bool slowDown = false;

    public bool onGround;

    // Start is called before the first frame update
    void Start()
    {
     
    }

    public void JumpForward(float forcePower = 500f)
    {
        rb.AddForce(transform.forward * forcePower);
        isFalling = true;
        slowDown = false;
    }

    void SlowDown()
    {
        if (rb.velocity != Vector3.zero)
        {
            // Drag rises by 0.01 on each physics step while the item moves, so after 100 steps it
            // is 1 higher; only a velocity of exactly zero turns the slowing off.
            rb.drag += 0.01f;
        }
        else
        {
            slowDown = false;
        }
    }

    void FixedUpdate()
    {
       if (slowDown)
        {
            SlowDown();
        }
    }
}
