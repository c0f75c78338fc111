/*
 * At Awake, only Fantastic performance enables the high-detail particles; any other level enables
 * the low-detail ones, so exactly one is active.
 */
using UnityEngine;

public class ParticleChecker : MonoBehaviour {
	public GameObject ParticleHi;
	public GameObject ParticleLo;
	// Use this for initialization
	void Awake () {
		if(PluginManager.currentPerformance != ePerformance.Fantastic) {
			ParticleHi.SetActive(false);
			ParticleLo.SetActive(true);
		} else {
			ParticleHi.SetActive(true);
			ParticleLo.SetActive(false);
		}
	}
}
