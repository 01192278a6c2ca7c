using UnityEngine;

/// <summary>
/// Empty component; it only attaches to a GameObject and runs nothing.
/// </summary>
public class Animation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
