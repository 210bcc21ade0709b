// Stand-in for the PoolManager asset: a SpawnPool registers itself under its poolName when it wakes; Spawn reuses a
// despawned copy of the prefab or instantiates one under the pool, activates it and returns it; Despawn deactivates it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		private readonly List<KeyValuePair<Transform, Transform>> copies = new List<KeyValuePair<Transform, Transform>>();

		void Awake()
		{
			PoolManager.Pools[poolName] = this;
		}

		public Transform Spawn(Transform prefab)
		{
			Transform copy = copies.Where(p => p.Key == prefab && !p.Value.gameObject.activeSelf).Select(p => p.Value).FirstOrDefault();
			if (copy == null) {
				copy = ((GameObject)Instantiate(prefab.gameObject)).transform;
				copy.parent = transform;
				copies.Add(new KeyValuePair<Transform, Transform>(prefab, copy));
			}
			copy.gameObject.SetActive(true);
			return copy;
		}

		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
		}

		public void DespawnAll()
		{
			foreach (var p in copies) Despawn(p.Value);
		}
	}
}
