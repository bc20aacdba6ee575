using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Add this script to a collider object to turn it into a button.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Button")]
public class NGUIButton : UIWidgetContainer
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	
	void OnPress (bool pressed)
	{
		// Fires on press down rather than release, and only while the component is enabled.
		if (enabled && pressed)
			EventDelegate.Execute(onClick);
	}
}
