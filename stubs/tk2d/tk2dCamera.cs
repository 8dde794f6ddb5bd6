// Stand-in for the 2D Toolkit camera (tk2dCamera): a component the result screen holds; nothing is drawn.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
