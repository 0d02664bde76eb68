// Stand-in for the EZ_Pooling plug-in: Spawn hands out an instance of the prefab at the given place.
using UnityEngine;

namespace EZ_Pooling
{
    public static class EZ_PoolManager
    {
        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            return Object.Instantiate(prefab, position, rotation);
        }
    }
}
