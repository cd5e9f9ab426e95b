/*
 * Keeps the player running right at a speed that rises with distance, and marks death on touching
 * a rock. A jump press read in Update sets the jumped flag, FixedUpdate then applies the force,
 * and a Ground collision sets grounded again. UIManage reads distanceCovered and isDead.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    private Rigidbody2D charRb;
    [SerializeField]
    private float charSpeed;
    [SerializeField]
    private float jumpHeight;
    public int distanceCovered;
    private float startPosition;
    private bool jumped;
    private bool grounded;
    public bool isDead;
    private Animator charAnimator;
    private AudioSource aSource;

    //Distance count > speed...
    private int speedIndex = 1;
    /// <summary>
    /// The speed-up threshold rises by 100 times speedIndex each time, so it runs 50, 150, 350,
    /// 650.
    /// </summary>
    private int speedUpDistance = 50;
    void Start()
    {
        charAnimator = GetComponent<Animator>();
        aSource = GetComponent<AudioSource>();
        charRb = GetComponent<Rigidbody2D>();
        charRb.velocity = new Vector2(charSpeed, charRb.velocity.y);
        startPosition = transform.position.x;
    }

    private void FixedUpdate()
    {
        // Horizontal velocity is reset every physics step while the vertical part is kept, so
        // gravity and jumps still act.
        charRb.velocity = new Vector2(charSpeed, charRb.velocity.y);
        Jump();
    }

    void Update()
    {
        distanceCovered = (int)(transform.position.x - startPosition);
        if (Input.GetButtonDown("Jump") && grounded)
        {
            jumped = true;
            charAnimator.SetBool("Jump", true);
            aSource.Play();
        }
        CheckSpeed();
    }

    private void Jump()
    {
        if (jumped && grounded)
        {
            charRb.AddForce(Vector2.up * jumpHeight);
            jumped = false;
            // Clearing grounded blocks a second jump until a Ground collision sets it again.
            grounded = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.CompareTag("Ground"))
        {
            grounded = true;
            charAnimator.SetBool("Jump", false);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Rock"))
        {
            isDead = true;
        }
    }

    private void CheckSpeed()
    {
        // At most one speed step of 0.4 is taken per frame.
        if(distanceCovered > speedUpDistance)
        {
            charSpeed += 0.4f;
            speedUpDistance += 100 * speedIndex;
            speedIndex++;
        }
    }
}
