using UnityEngine;

public class Exit : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Keypad5))
        {
            doExitGame();
        }
    }

    void doExitGame()
    {
        // Has no effect when running inside the editor.
        Application.Quit();
    }
}
