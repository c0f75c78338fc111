using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Not a MonoBehaviour, so Unity never calls Start or Update on it.
/// </summary>
public class SkillInfo {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
