using UnityEngine;

namespace Example
{
    // Stage prefabs for MapData, one map and one object set per chapter and stage.
    public static class Levels
    {
        public static GameObject MapDataPrefab()
        {
            var prefab = Host.Prefab("mapData");
            prefab.AddComponent<MapData>();
            return prefab;
        }
    }
}
