using UnityEngine;

public class Fences : MonoBehaviour
{
    private Animator animator;

    private Collider2D collider2D;

    private bool hasOpened;

    // Start is called before the first frame update
    void Start()
    {
        hasOpened = false;
        collider2D = GetComponent<Collider2D>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if((collision.gameObject.tag == "Player") && hasOpened == false)
        {
            // Turns off the collider once, so the fence stops blocking and also stops firing more
            // triggers; hasOpened keeps it from playing the animation twice.
            GetComponent<Collider2D>().enabled = false;
            animator.Play("FenceOpening");
            hasOpened = true;
        }
    }
}
