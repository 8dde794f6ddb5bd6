using UnityEngine;

public class ScaleAnimation : MonoBehaviour {

    private float sc;
    private float offset = -1f;
    public float intensity = 1f;
    public float limit = 1f;
    // Use this for initialization
    void Start () {
        sc=transform.localScale.x;
    }
    
    // Update is called once per frame
    void Update () {
        sc += offset * intensity * Time.deltaTime;
        if(sc > (1+limit))
        {
            sc = (1+limit);
            offset = -1f;
        }
        else if(sc < (1-limit))
        {
            sc = (1-limit);
            offset = 1f;
        }
        transform.localScale = new Vector3(sc, sc, 1);
    }

    void OnDisable()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }
}
