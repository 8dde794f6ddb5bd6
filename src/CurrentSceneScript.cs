/*
 * Holds an inspector-set Android_Scene value and only logs a message each time the object is
 * enabled.
 */
using UnityEngine;
public class CurrentSceneScript : MonoBehaviour {
    public Constants.Android_Scene Scene;

    void OnEnable () {
        Debug.Log ("Scene Set");
    }
}
