/*
 * At start, creates heartCount copies of the heart prefab as children with unit scale at the local
 * origin, names them "1" to heartCount, then has the UIGrid on this object lay them out.
 */
using UnityEngine;

public class SortHeart : MonoBehaviour {
	public GameObject heart;
	public int heartCount = 3;
	// Use this for initialization
	void Start () {
		initHeart();
	}
	
	private void initHeart() {
		for(int i=0; i<heartCount; i++) {
			GameObject heartObj = (GameObject)Instantiate(heart, new Vector3(0,0,0), Quaternion.identity);
			heartObj.transform.parent = transform;
			heartObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			heartObj.transform.localPosition = Vector3.zero;
			heartObj.name = (i+1) + "";
		}
		
		GetComponent<UIGrid>().Reposition();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
