/*
 * Moves this object toward a point beside the object tagged "Player", on the side set by the last
 * A/Left or D/Right press, and mirrors its sprite to face the player. Pressing E toggles
 * following. Touching a "floor" collider arms one upward velocity kick, which is used the next
 * time the object stays in a "box" trigger.
 */
using UnityEngine;

public class Kitty : MonoBehaviour
{
    private Animator animator;

    /// <summary>
    /// Horizontal distance from the player at which the follow point sits, on the side chosen by
    /// isFacingLeft.
    /// </summary>
    [SerializeField] private float posOffset;

    public bool isFacingLeft;

    public bool isMoving;

    public float speed;
    private Rigidbody2D rb2D;
    public Transform target;
    public Transform relative;

    private bool isNearBox;
    private bool isTouchedFloor;
    private bool isTouchedTop;

    void Start()
    {
        // The player is looked up by tag once, so a later player object is not picked up.
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        rb2D = GetComponent<Rigidbody2D>();
        isMoving = true;
    }

    // Update is called once per frame
    void Update()
    {
        // controls cat left moving and animation
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            isFacingLeft = true;
        }

        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            isFacingLeft = false;
        }
        // kitty follows the cat while moving is on
        if (isMoving == true)
        {
            if (isFacingLeft == true)
            {
                // Vector2.MoveTowards moves at most speed*deltaTime per frame. For example, speed
                // 4 at 0.02 s moves 0.08 units. Assigning the Vector2 result sets z to 0.
                transform.position = Vector2.MoveTowards(transform.position, target.position + new Vector3(-posOffset, 0, 0), speed * Time.deltaTime);
            }

            if (isFacingLeft == false)
            {
                transform.position = Vector2.MoveTowards(transform.position, target.position + new Vector3(posOffset, 0, 0), speed * Time.deltaTime);
            }

            // A scale x of 1.5 or -1.5 mirrors the sprite toward the player. When both x positions
            // are equal, neither branch runs and the scale stays as it was.
            if (transform.position.x < target.position.x)
            {
                Vector3 theScale = transform.localScale;
                theScale.x = 1.5f;
                transform.localScale = theScale;
            }

            if (target.position.x < transform.position.x)
            {
                Vector3 theScale = transform.localScale;
                theScale.x = -1.5f;
                transform.localScale = theScale;
            }
        }
        
        
        // Toggling off freezes movement and facing, but the key checks above still update
        // isFacingLeft.
        if (Input.GetKeyDown(KeyCode.E))
        {
            isMoving = !isMoving;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if ((collision.gameObject.tag == "box") && isTouchedFloor)
        {
            // Adds 6 to the vertical velocity. Clearing isTouchedFloor makes this fire once per
            // floor contact rather than on every frame the trigger stays.
            gameObject.GetComponent<Rigidbody2D>().velocity += new Vector2(0f, 6f);
            isNearBox = true;
            isTouchedFloor = false;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if ((collision.gameObject.tag == "box"))
        {
            isNearBox = false;
        }

        if ((collision.gameObject.tag == "top"))
        {
            isTouchedTop = false;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "floor")
        {
            isTouchedFloor = true;
        }

        if (collision.gameObject.tag == "top")
        {
            isTouchedTop = true;
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
    }
}
