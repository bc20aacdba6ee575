using UnityEngine;

/// <summary>
/// Marker component with no logic of its own.
/// </summary>
public class SensorBack : MonoBehaviour {
		
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
}
