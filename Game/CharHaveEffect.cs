/*
 * Serializable holder for a character's run dust effect transform.
 */
using UnityEngine;

[System.Serializable]
public class CharHaveEffect : System.Object
{
    public Transform runDust;
}
