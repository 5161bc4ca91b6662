// Stand-in for the QuickPool package: spawns reuse a despawned instance of the same prefab.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuickPool
{
    public static class ObjectsPool
    {
        static readonly List<(GameObject prefab, GameObject obj)> spawned = new List<(GameObject, GameObject)>();

        public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            spawned.RemoveAll(s => s.obj == null);
            var free = spawned.FirstOrDefault(s => s.prefab == prefab && !s.obj.activeSelf).obj;
            var obj = free ?? (GameObject)Object.Instantiate(prefab, pos, rot);
            if (free == null) spawned.Add((prefab, obj));
            obj.transform.position = pos;
            obj.transform.rotation = rot;
            obj.SetActive(true);
            obj.SendMessage("OnSpawn");
            return obj;
        }

        public static void Despawn(GameObject obj) => obj.SetActive(false);

        public static void DespawnAll()
        {
            foreach (var s in spawned.Where(s => s.obj != null)) Despawn(s.obj);
        }
    }
}
