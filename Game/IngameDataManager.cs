/*
 * Loads localized text and atlas tables from streaming-asset files picked by the system language,
 * plus a balance table handed in as one string, into static dictionaries that the getters read.
 * DataLoad reads both files into text, parses them with Token, then loads the font whose resource
 * path is the "FONT" string entry; Setbalence parses its data with balenceToken. Each loader runs
 * at most once per instance through its flag, but the dictionaries are static, so every instance
 * shares them. Getters return useful values only after the matching load.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

public class IngameDataManager {
	GameObject currentFont;
	public string currentLanguage;

	string TextPathName;
	string AtlasPathName;
	string ReadMePathName;

	TextAsset[] textAssets = new TextAsset[3];
	/// <summary>
	/// Index 0 holds the string-table file and index 1 the atlas file; Token parses them in that
	/// order, and both are emptied after parsing.
	/// </summary>
	public string[] text = new string[2];
	static Dictionary<string, int> hg;
	
	ObscuredString mykey = "YOUR_KEY_HERE";
	ObscuredString myiv = "YOUR_IV_HERE";
	
	bool eLoad = false;
	public static Dictionary<string, string> ingameString = new Dictionary<string, string>();
	public static Dictionary<string, string> ingameAtlas = new Dictionary<string, string>();
	public static Dictionary<string, string> ingameBalence = new Dictionary<string, string>();	

	public string atlas;

	/// <summary>
	/// Index 0 splits a line into fields, index 1 splits file content into lines.
	/// </summary>
	char[] separators = { '|', '\n' };
	
	public void DataLoad() {	
		if(eLoad)
			return;		
				
		currentLanguage = Application.systemLanguage+"";
		Debug.Log("LanguageLog | currentLanguage = " + currentLanguage);
		
		ReadTextFile();		
		Debug.Log("LanguageLog | text = " + text [0]);
		Token ();
		eLoad = true;
		// Must come after Token, because the font's resource path is itself read from the string
		// table.
		currentFont = Resources.Load (getString ("FONT"), typeof(GameObject)) as GameObject;

		text [0] = string.Empty;
		text [1] = string.Empty;

		if (currentFont == null) {
			Debug.Log("currentFont == null");
		}
		return;
	}
	
	public string balence;
	public bool balence_eLoad = false;
	public void Setbalence(string BalenceData){
		if(balence_eLoad)
			return;		

		balence = BalenceData;
		balenceToken ();
		balence_eLoad = true;
		
		// Raw balance text is dropped after parsing; only ingameBalence keeps the data.
		balence = string.Empty;

		return;
	}
	
	public bool endLoad_Balence(){
		return balence_eLoad;
	}	
	public UIFont getFont() {					
		return currentFont.GetComponent<UIFont>();
	}
	
	public bool endLoad() {
		return eLoad;
	}
	
	public string getString(string key) {		
		if(ingameString.ContainsKey(key)) {
			return ingameString[key];
		}
		Debug.LogError("Contain Key Error");
		return string.Empty;
	}
	
	/// <summary>
	/// Has no ContainsKey check, so an unknown key throws KeyNotFoundException instead of logging.
	/// </summary>
	public string getAtlas(string key) {
		return ingameAtlas[key];
	}
	
	
	public string getBalence(string key) {
		if(ingameBalence.ContainsKey(key)) {	
			return ingameBalence[key];
		}
		Debug.LogError("Key Error : "+key);
		return string.Empty;
	}
	
	/// <summary>
	/// Balance values are stored as "type|data", so index 0 is the type name and index 1 the data.
	/// </summary>
	public string getBalence_type(string key) {
		if(ingameBalence.ContainsKey(key)) {
			return ingameBalence[key].Split('|')[0];
		}
		Debug.LogError("Key Error : "+key);
		return string.Empty;
	}
	
	public string getBalence_data(string key) {
		if(ingameBalence.ContainsKey(key)) {
			return ingameBalence[key].Split('|')[1];
		}
		Debug.LogError("Key Error : "+key);
		return string.Empty;
	}
	
	
	public int getBalence_int(string key) {		
		if(ingameBalence.ContainsKey(key)) {
			string[] keyData =  ingameBalence[key].Split('|');
			// A type mismatch only warns; parsing still runs, so "float|1.5" read here throws
			// FormatException.
			if(!keyData[0].Equals("int"))
				Debug.LogWarning("Key Type Warning getBalence_int : "+key+"  ,  Type : "+keyData[0]);
			return int.Parse( keyData[1] );
		}
		Debug.LogError("Key Error : "+key);
		return 0;
	}
	
	public float getBalence_float(string key) {		
		if(ingameBalence.ContainsKey(key)) {
			string[] keyData =  ingameBalence[key].Split('|');
			if(!keyData[0].Equals("float"))
				Debug.LogWarning("Key Type Warning getBalence_float : "+key+"  ,  Type : "+keyData[0]);
			return float.Parse(keyData [1]);
		}
		Debug.LogError("Key Error : "+key);
		return 0f;
	}
	
	public string getBalence_string(string key) {		
		if(ingameBalence.ContainsKey(key)) {
			string[] keyData =  ingameBalence[key].Split('|');
			if(!keyData[0].Equals("string"))
				Debug.LogWarning("Key Type Warning getBalence_string : "+key+"  ,  Type : "+keyData[0]);
			return keyData[1];
		}
		Debug.LogError("Key Error : "+key);
		return string.Empty;
	}
	
	private void ReadTextFile() 
	{	
		// Only "Korean" selects the Kr files; every other system language falls back to English.
		switch(currentLanguage){		
		case  "Korean":			
			TextPathName = "Language_Kr";
			AtlasPathName = "LanguageAtlas_Kr";
			break;
			
		default:			
			TextPathName = "Language_En";
			AtlasPathName = "LanguageAtlas_En";
			break;
		}
		text[0] = LoadTextFile(TextPathName+".txt");
		text[1] = LoadTextFile(AtlasPathName+".txt");
		
	}
	
	public void Set(UILabel _label, string _key){
		_label.text = getString(_key);
		_label.bitmapFont = getFont();
	}
	public void Set(UISprite _sprite, string _key){
		_sprite.spriteName = getString(_key);
		_sprite.MakePixelPerfect();
	}
	
	private string LoadTextFile(string fileName) 
	{
		string content = string.Empty, line = string.Empty;	
		string filePath= string.Empty ;
		// On Android the streaming-assets path can't be opened by StreamReader, so the file is
		// fetched with WWW in a blocking wait, copied to persistentDataPath/db, and read from
		// there; each call overwrites that copy.
		if(Application.platform == RuntimePlatform.Android){
			filePath = Path.Combine(Application.streamingAssetsPath, fileName);
			WWW reader = new WWW(filePath);
			while(!reader.isDone) {}
			
			string path = string.Empty;
			
			path = Application.persistentDataPath + "/db";
			File.WriteAllBytes(path, reader.bytes);
			filePath = path;
		}else{
			filePath = Path.Combine(Application.streamingAssetsPath, fileName);
		}	
		StreamReader fileReader = new StreamReader(filePath);
		if (fileReader == null) {
		} else {
			// ReadLine strips line endings, so the content is rejoined with "\n" only and has no
			// trailing newline.
			line = fileReader.ReadLine();
			while(line != null){
				content += line;								
				line = fileReader.ReadLine();
				if(line != null){					
					content += "\n";
				}				
			}
			fileReader.Close();			
		}
		return content;
	}	
	
	private void Token() {
		int pass = 0;
		
		// pass counts the arrays: 0 fills ingameString, 1 fills ingameAtlas.
		foreach(string str in text) {
			string[] lines = str.Split(separators[1]);
			
			foreach(string line in lines) {	
				if(line.StartsWith("//") || line.Equals(string.Empty) || line==null || !line.Contains("|"))
					continue;			
				
				string[] fields = line.Split(separators[0]);
				
				// Only the last field gets this replacement; with more than two fields, the value
				// stored is fields[1], which is left untouched.
				fields[fields.Length - 1] = fields[fields.Length - 1].Replace("_+","\n");
								
				switch(pass) {
				case 0:
					try{
						// A duplicate key throws, is caught and logged, and the first value is
						// kept.
						ingameString.Add(fields[0], fields[1]);
					}catch(System.Exception) {
						Debug.LogError(line);
					}
					break;
				case 1:
						// Unlike the string pass, a duplicate atlas key throws out of Token.
						ingameAtlas.Add(fields[0], fields[1]);
					break;
				}	
			}
			pass++;
		}
	}
	
	private void balenceToken() {
		// This is the literal four characters backslash, r, backslash, n, not a real line break.
		string[] separatingStrings =  {"\\r\\n"};
		string[] lines = balence.Split(separatingStrings,System.StringSplitOptions.None);
		foreach(string str in lines) {	
			if(str.StartsWith("//") || str.Equals(string.Empty) || str==null || !str.Contains("|"))
				continue;			
			
			string[] fields = str.Split(separators[0]);
			
			fields[fields.Length - 1] = fields[fields.Length - 1].Replace("_+","\n");
			
			// Each line needs at least three fields: "HP|int|100" stores "int|100" under "HP", and
			// getBalence_int("HP") returns 100.
			ingameBalence.Add(fields[0], fields[1]+'|'+fields[2]);			
		}
	}
	
}
