using UnityEngine;

public class WaitScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("loadPlayScene", 1.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void loadPlayScene()
    {
		Application.LoadLevel("Menus");
    }
}
