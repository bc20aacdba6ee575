// Stand-in for the LeanTween visual editor component: Play does nothing, as nothing is drawn.
using UnityEngine;

namespace LTVisual
{
	public class LeanTweenVisual : MonoBehaviour
	{
		public void Play(string groupName)
		{
		}
	}
}
