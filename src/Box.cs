using UnityEngine;

/// <summary>
/// Holds nothing but a cached Rigidbody2D; box behavior comes from tags checked by Cat and Kitty.
/// </summary>
public class Box : MonoBehaviour
{
    private Rigidbody2D rb2D;

    // Start is called before the first frame update
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
