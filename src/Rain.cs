using UnityEngine;

public class Rain : MonoBehaviour
{
    private Transform cat;

    // Start is called before the first frame update
    void Start()
    {
        // Caches the player transform but never reads it; rain damage is handled by the trigger in
        // Thermometer.
        cat = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
