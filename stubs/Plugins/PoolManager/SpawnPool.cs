// Stand-in for the Pool Manager plug-in (PathologicalGames): a pool of copies of its prefabs,
// handed out by prefab name and reused after Despawn.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public List<Transform> prefabs = new List<Transform>();
		readonly List<Transform> spawned = new List<Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		public Transform Spawn(string prefabName)
		{
			Transform t = despawned.Find(d => d != null && d.name == prefabName);
			if (t != null) despawned.Remove(t);
			else
			{
				Transform prefab = prefabs.Find(p => p.name == prefabName);
				if (prefab == null)
				{
					Debug.LogError("SpawnPool has no prefab " + prefabName);
					return null;
				}
				t = Instantiate(prefab, transform);
				t.name = prefabName;
			}
			t.SetParent(transform, false);
			t.gameObject.SetActive(true);
			spawned.Add(t);
			return t;
		}

		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance)) return;
			instance.gameObject.SetActive(false);
			instance.SetParent(transform, false);
			despawned.Add(instance);
		}
	}
}
