/*
 * A scene-surviving singleton that exposes three spawn pools. Awake sets the instance, so a later
 * SpawnPools overwrites it. Instance logs and returns null before any Awake.
 */
using UnityEngine;

public class SpawnPools : MonoBehaviour
{
	public SpawnPool spawnDust;
	public SpawnPool spawnPoolObject;
	public SpawnPool spawnPoolParticle;
	
    private static SpawnPools _instance;
    
    public static SpawnPools Instance
    {
        get
        {
            if(!_instance)
            {
                Debug.Log("=================================== SpawnPools instance is NULL");
                return null;
            }
            return _instance;  
        }
    }
   
    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(_instance);
    } 
}
