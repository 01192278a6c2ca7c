/*
 * Keeps the camera on the object tagged "Player" each frame, clamped to a serialized rectangle. It
 * uses LateUpdate so the target has already moved that frame.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Transform cat;

    [SerializeField] private float xMin, xMax, yMin, yMax;

    private Transform target;

    void Start()
    {
        cat = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void LateUpdate()
    {
        // For example, a target at x 50 with xMax 40 puts the camera at x 40.
        transform.position = new Vector3(Mathf.Clamp(target.position.x, xMin, xMax), Mathf.Clamp(target.position.y, yMin, yMax), -10f);
    }
}
