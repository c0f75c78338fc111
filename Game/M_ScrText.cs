/*
 * Keeps a persistent debug text holder: an FPS and server line rebuilt every second, a progress
 * string, and a list of success and error messages gated by isShowSuccess and isShowFailed.
 * Instance finds an existing component or creates its own GameObject, and Start keeps that object
 * alive across scene loads.
 */
using UnityEngine;
using System.Collections;


public class M_ScrText : MonoBehaviour
{	
	private static M_ScrText _instance;
	
	public static M_ScrText Instance
	{
		get
		{
			// A new GameObject is created only when no component of this type exists in the scene.
			if (!_instance)
			{
				_instance = FindObjectOfType( typeof(M_ScrText) ) as M_ScrText;
				if (!_instance)
				{
					_instance = new GameObject(){ name = "Manager_ScrText" }.AddComponent( typeof(M_ScrText) ) as M_ScrText;
				}
			}
			
			return _instance;
		}
	}
	
	[SerializeField]
	private string			TextFrame           		= string.Empty;
	private float           _charWidth          		= 10.0f;
	[SerializeField]
	private string			TextProgress				= string.Empty;
	[SerializeField]
	private string			TextServerUrl				= string.Empty;
	
	private Vector3         _textPosition;
	private float           _charHeight;
	private int             _maxLength          		= 100000;
	
	[SerializeField]
	private ArrayList 		TextList 					= new ArrayList();

	[SerializeField]
	private GUIStyle        _style              		= new GUIStyle();
	private int				frameCount			 		= 0;
	
	private float			gapTime				 		= 0;
	private int				listCount			 		= 0;

	public bool				isShowSuccess		 		= false;
	public bool				isShowFailed		 		= false;
	
	void Start()
	{
		
		_style.normal.textColor = Color.green;
		_style.fontStyle = FontStyle.Bold;
		// Mobile devices get a larger font than desktops.
		if ( SystemInfo.deviceType == DeviceType.Desktop )
		{
			_style.fontSize = 15;
		} else {
			_style.fontSize = 18;
		}
		
		DontDestroyOnLoad (gameObject);
	}
	
	void Update()
	{
		frameCount++;
		gapTime += Time.deltaTime;
		
		// Once a second of frame time builds up, the frame count becomes the FPS; 60 frames in
		// that second show "FPS : 60".
		if( gapTime >= 1 )
		{
			
			TextFrame = "FPS : " + frameCount + " Server : " + TextServerUrl;
			gapTime = 0;
			frameCount = 0;
		}
	}
	
	public void AddSucess(string msg)
	{
		// Logging happens whatever the flag is; only storing the message in TextList is gated.
		Debug.Log(">> SUCESS : " + msg );
		if(isShowSuccess == false) return;
		
		listCount++;

		TextList.Add(">> SUCESS : " + msg);
	}
	
	public void AddFailed(string msg)
	{
		Debug.LogError(">> ERROR : " + msg );
		if(isShowFailed == false) return;

		listCount++;

		TextList.Add(">> ERROR : " + msg);
	}

	public void AddText(string msg)
	{
		Debug.LogWarning(">> AddText : " + msg );
	}
	
	public void SetProgressText(string msg)
	{
		TextProgress = msg;
	}
	
	public void SetServerBasedURL(string msg)
	{
		TextServerUrl = msg;
	}
	
	public void ClearList(){
		TextList.Clear();
	}
	
	void OnGUI()
	{
	}
}
