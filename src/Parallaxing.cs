/*
 * Shifts each background layer along x against the main camera's movement since last frame. The
 * shift is scaled per layer by its negated z and eased toward with Lerp.
 */
using UnityEngine;

public class Parallaxing : MonoBehaviour
{
    public Transform[] backGrounds;
    public float smoothing = 5f;

    private Transform cam;
    private Vector3 previousCamPos;
    public float[] parallaxScales;

    void Awake()
    {
        cam = Camera.main.transform;
    }

    void Start()
    {
        previousCamPos = cam.position;

        parallaxScales = new float[backGrounds.Length];

        for(int i = 0; i < backGrounds.Length; i++)
        {
            // For example, a layer at z -2 gets scale 2, so a camera move of +1 sets a target 2
            // units to the left.
            parallaxScales[i] = backGrounds[i].position.z * -1;
        }
    }

    void Update()
    {
        for (int i = 0; i < backGrounds.Length; i++)
        {
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];

            float backGroundTargetPosX = backGrounds[i].position.x + parallax;

            Vector3 backGroundTargetPos = new Vector3(backGroundTargetPosX, backGrounds[i].position.y, backGrounds[i].position.z);

            // A Lerp factor of smoothing*deltaTime, e.g. 5*0.02 = 0.1, closes a tenth of the gap
            // each frame.
            backGrounds[i].position = Vector3.Lerp(backGrounds[i].position, backGroundTargetPos, smoothing * Time.deltaTime);
        }
        // Stored after the loop so every layer uses the same camera delta.
        previousCamPos = cam.position;
    }
}
