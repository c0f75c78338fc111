using UnityEngine;

public class GameMallCoinFall : MonoBehaviour {

    public int ranDomPly;
    public int ranDomTime;

    public GameObject coin;

   
	// Use this for initialization
	void Start () {
        SnowAddOn();        
    }

    public void SnowAddOn()
    {
       
        // Integer Random.Range excludes the maximum, so emission runs from 3 to 24 and lifetime
        // from 3 to 6 seconds.
        ranDomPly = Random.Range(3, 25);
        gameObject.GetComponent<ParticleSystem>().emissionRate = ranDomPly;

        ranDomTime = Random.Range(3, 7);
        

        particleSystem.lifetime = ranDomTime;
        particleSystem.startColor = new Color(1, 1, .8f, Random.Range(.3f, 1f));

        // With integer ranges, x falls in -5 to 4, y in 1 to 4, and z in -12 to -6.
        transform.localPosition = new Vector3(Random.Range(-5, 5), Random.Range(1, 5), Random.Range(-12, -5));

    }
	// Update does not run while the parent is inactive, so its deactivation re-rolls here.
	void OnDisable () {
        SnowAddOn();
	}

	// Update is called once per frame
	void Update () {
        if (transform.parent.gameObject.activeInHierarchy == false)
        {
            SnowAddOn();
        }
	}
    /// <summary>
    /// Any trigger contact re-rolls rate, lifetime, colour and position.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        SnowAddOn();
    }
}
