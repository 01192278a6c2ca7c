using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenBox : MonoBehaviour
{
    public string level = "Kitty Palace 1";  // Substitute with name of level you want to switch to when cat gets into box.

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // The scene name must be in the build settings, or the load fails.
            Application.LoadLevel(level);
        }
    }
}
