/*
 * Serializable effect prefab settings tagged with a parent choice: either a list with a despawn
 * delay or a single prefab.
 */
using UnityEngine;

[System.Serializable]
public class FxPrefs : System.Object
{
    public WHO_PARENT whoParent;
    public Transform[] fxPrefabs;
        public float despawnTime = 0.3f;
}
[System.Serializable]
public class FxPref : System.Object
{
    public WHO_PARENT whoParent;
    public Transform fxPrefab;
}
