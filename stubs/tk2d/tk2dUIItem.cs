// Stand-in for the 2D Toolkit UI button (tk2dUIItem): a click raises OnClick and, when set, sends a message to a target.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	// A click as a touch on the item would give: nothing while its collider is off or its object inactive.
	public void SimulateClick()
	{
		if (!gameObject.activeInHierarchy || (collider != null && !collider.enabled))
		{
			return;
		}
		if (OnClick != null)
		{
			OnClick();
		}
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
		{
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
		}
	}
}
