using UnityEngine;
using UnityEngine.SceneManagement;

public class Cat : MonoBehaviour
{
    private Rigidbody2D rb2D;
    private Animator animator;
    [SerializeField] private float moveSpeed;
    [SerializeField] private float jumpSpeed;
    [SerializeField] private float jumpCooldown;

    public bool isFacingLeft;

    private float jumpLastTime;

    private bool setJump;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        rb2D = GetComponent<Rigidbody2D>();
        // Starts far enough in the past that the first jump passes the cooldown check, as long as
        // jumpCooldown is at most 1.6 plus the startup time.
        jumpLastTime = -1.6f;

    }

    // Update is called once per frame
    void Update()
    {
        // Mirrors the sprite by the sign of scale.x; this overwrites any x scale set in the editor
        // with exactly 1 or -1.
        void Flip()
        {
            if(isFacingLeft)
            {
                Vector3 scale = transform.localScale;
                scale.x = -1;
                transform.localScale = scale;
            }

            if(!isFacingLeft)
            {
                Vector3 scale = transform.localScale;
                scale.x = 1;
                transform.localScale = scale;
            }
        }

        Flip();

        // Moves by transform instead of velocity, so horizontal motion is frame-rate scaled here
        // while the Rigidbody2D only handles the vertical jump.
        float moveHorizontal = Input.GetAxis("Horizontal") * Time.deltaTime * moveSpeed;

        // z is forced to 0 each frame, so the cat stays on the camera's 2D plane.
        transform.position = new Vector3(transform.position.x + moveHorizontal, transform.position.y, 0);

        // sets speed for cat left + right movement animation
        animator.SetFloat("Speed", Mathf.Abs(moveHorizontal));

        // sets boolean to play jumping animation
        animator.SetBool("Is Jumping", setJump);

        // controls cat jumping with cooldown
        if (Input.GetKeyDown(KeyCode.Space) && (Time.time - jumpLastTime) >= jumpCooldown)
        {
            // Replaces the whole velocity, so any horizontal physics momentum is dropped at the
            // moment of the jump.
            rb2D.velocity = new Vector2(0, jumpSpeed);
            jumpLastTime = Time.time;
            setJump = true;
        }

        // controls cat left moving and animation
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            isFacingLeft = true;
            
        }

        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            isFacingLeft = false;
            
        }
    }

    void LoadNextScene()
    {
        int n = SceneManager.GetActiveScene().buildIndex + 1;
        if (n == SceneManager.sceneCountInBuildSettings)
        {
            n = 0;
        }

        SceneManager.LoadScene(n);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // loads next scene when cat reaches the open box
        if (collision.gameObject.tag == "openbox")
        {
            // Waits 3 seconds before loading; each new contact with the box queues one more call.
            Invoke("LoadNextScene", 3f);
        }

        // gets rid of jumping boolean for cat to play idle animation
        if (collision.gameObject.tag == "floor" || collision.gameObject.tag == "box")
        {
            // Landing on either the floor or a box ends the jump animation.
            setJump = false;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if ((collision.gameObject.tag == "box"))
        {
            animator.SetBool("Is Jumping", false);
            // Touching a box trigger cancels the jump pose and switches to the push animation
            // until the trigger is left.
            animator.SetBool("Push", true);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if ((collision.gameObject.tag == "box"))
        {
            animator.SetBool("Push", false);
        }
    }
}
