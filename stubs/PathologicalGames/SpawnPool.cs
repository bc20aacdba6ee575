// Stand-in for the PoolManager plug-in: a SpawnPool registers itself under its poolName, reuses
// despawned copies of a prefab, and despawns (deactivates) after a delay of game time.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		void Awake()
		{
			PoolManager.Pools[poolName] = this;
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform t = despawned.Find(d => d != null && prefabOf[d] == prefab);
			if (t != null) {
				despawned.Remove(t);
				t.position = pos;
				t.rotation = rot;
				t.gameObject.SetActive(true);
				return t;
			}
			t = (Transform)Instantiate(prefab, pos, rot);
			prefabOf[t] = prefab;
			return t;
		}

		public void Despawn(Transform t, float seconds)
		{
			StartCoroutine(DespawnLater(t, seconds));
		}

		IEnumerator DespawnLater(Transform t, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (t != null && t.gameObject.activeSelf) {
				t.gameObject.SetActive(false);
				despawned.Add(t);
			}
		}
	}
}
