using UnityEngine;
using UnityEngine.SceneManagement;

public class Button : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Keypad 5 is the menu key; this loads the scene after the current one in build order.
        if(Input.GetKeyDown(KeyCode.Keypad5))
        {
            LoadNextScene();
        }
    }

    void LoadNextScene()
    {
        // Wraps past the last scene in build settings back to index 0, so the final level leads to
        // the first.
        int n = SceneManager.GetActiveScene().buildIndex + 1;
        if(n == SceneManager.sceneCountInBuildSettings)
        {
            n = 0;
        }

        SceneManager.LoadScene(n);
    }
}
