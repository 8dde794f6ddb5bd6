using UnityEngine;

public class Rotate : MonoBehaviour
{

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void FixedUpdate () {
        transform.localRotation *= Quaternion.AngleAxis (100f * Time.deltaTime, Vector3.up);
    }
}
