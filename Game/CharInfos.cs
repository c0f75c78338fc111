/*
 * Component that exposes a run dust object and the character's effect set.
 */
using UnityEngine;

public class CharInfos : MonoBehaviour
{
    public GameObject runDustGo;

    public CharHaveEffect effects;    
}
