// Stand-in for the NGUI user-interface plug-in: widgets hold their values (nothing is drawn),
// and EventDelegate calls a handler on its target, as a button's click does.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class EventDelegate
{
	readonly MonoBehaviour target;
	readonly string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			d.target.GetType().GetMethod(d.methodName).Invoke(d.target, null);
	}
}
