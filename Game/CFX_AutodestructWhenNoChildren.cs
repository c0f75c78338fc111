using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	    // Checked every frame. An object that has no children on its first frame is destroyed at
	    // once.
	    if (this.transform.GetChildCount() == 0) GameObject.Destroy(this.gameObject);
	}
}
