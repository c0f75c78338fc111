/*
 * Two serializable map records, each pairing a name with transforms or with strings.
 */
using UnityEngine;
using System;


[Serializable]
public class LongMap {
	public string			mapName;
	public Transform[]	   	longMap;
}

[Serializable]
public class ShortMap {
	public string			mapName;
	public string[]		   	shortMap;
}
