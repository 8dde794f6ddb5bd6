/*
 * Pulses the object's x and y scale between 1 - limit and 1 + limit at intensity units per second.
 * It starts from the initial x scale and shrinks first; disabling resets the scale to 1.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {

    private float scale;
    private float offset = -1f;
    public float intensity = 1f;
    public float limit = 1f;
    // Use this for initialization
    void Start () {
        scale=transform.localScale.x;
    }
    
    // Update is called once per frame
    void Update () {
        scale += offset * intensity * Time.deltaTime;
        // Example: limit 0.2 bounces between 0.8 and 1.2, clamping and reversing direction at each
        // bound.
        if(scale > (1+limit))
        {
            scale = (1+limit);
            offset = -1f;
        }
        else if(scale < (1-limit))
        {
            scale = (1-limit);
            offset = 1f;
        }
        transform.localScale = new Vector3(scale, scale, 1);
    }

    void OnDisable()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }
}
