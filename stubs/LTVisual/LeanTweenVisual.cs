// Stand-in for the LeanTween visual editor component: remembers the tween group played; nothing is drawn.
using UnityEngine;

namespace LTVisual
{
	public class LeanTweenVisual : MonoBehaviour
	{
		public string lastPlayed;

		public void Play(string groupName)
		{
			lastPlayed = groupName;
		}
	}
}
