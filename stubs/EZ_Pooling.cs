// Stand-in for the EZ_Pooling plug-in: Spawn hands out an instance of the prefab at the given place,
// keeping each prefab's spawned instances in its pool.
using System.Collections.Generic;
using UnityEngine;

namespace EZ_Pooling
{
    public static class EZ_PoolManager
    {
        static readonly Dictionary<Transform, List<Transform>> pools = new Dictionary<Transform, List<Transform>>();

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            if (!pools.TryGetValue(prefab, out List<Transform> pool)) pools[prefab] = pool = new List<Transform>();
            pool.RemoveAll(t => t == null);
            Transform spawned = Object.Instantiate(prefab, position, rotation);
            pool.Add(spawned);
            return spawned;
        }
    }
}
