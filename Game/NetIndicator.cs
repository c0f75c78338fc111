/*
 * Shows a spinning loading icon: Start downloads the texture and centres the pivot on the screen,
 * then OnGUI rotates the GUI around it and draws the icon while isShow is true.
 */
using UnityEngine;
using System.Collections;

public class NetIndicator : MonoBehaviour {

     private bool _isShow = false;
	
	public bool isShow
	{
		get
		{
			return _isShow;
		}
		set
		{
			_isShow = value;
		}
	}
	
	 	public string url = "http://img.example/v1/temp/spinner_328.png";
	public int rotAngle;
	public Vector2 pivotPoint;
	public Texture aTexture;
	
	private IEnumerator Start() {
		WWW www = new WWW(url);
	    yield return www;
		aTexture = www.texture;
		
		pivotPoint = new Vector2 (Screen.width / 2 , Screen.height / 2 );
	 
	}

void Update() {
	
	}

    void OnGUI () {
		
		if(isShow)
		{
		    GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
	        // Adds 4 degrees per OnGUI call, so spin speed follows how often OnGUI runs, not
	        // elapsed time.
	        rotAngle += 4;
		    
		 	if (aTexture != null) 
			{
		        GUI.DrawTexture (new Rect (Screen.width / 2 - 16f, Screen.height / 2 - 16f, 32f, 32f), aTexture);
			}
		}
    }
}
