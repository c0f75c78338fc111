/*
 * Turns off emission on every particle system in this object and its children during Awake, then
 * one frame later re-enables emission and restarts each system.
 */
using UnityEngine;
using System.Collections;


public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;

	void Awake () {
		systems = this.GetComponentsInChildren<ParticleSystem>();

		foreach (ParticleSystem ps in systems)
			ps.enableEmission = false;

		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame() {
		yield return null;
		
		foreach (ParticleSystem ps in systems)
		{
			ps.enableEmission = true;
			ps.Play(true);
		}

	}

}
