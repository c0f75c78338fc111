// Replacement for NGUI's UIFont (bitmap font asset): only passed around and assigned to labels.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
