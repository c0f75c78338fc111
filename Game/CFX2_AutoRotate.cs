using UnityEngine;

public class CFX2_AutoRotate : MonoBehaviour {
    public Vector3 speed = new Vector3(0, 40, 0);

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Degrees per second on each axis. The default of 40 on Y makes one turn in 9 s.
        transform.Rotate(speed * Time.deltaTime);
	}
}
