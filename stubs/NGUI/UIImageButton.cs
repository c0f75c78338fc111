// Replacement for NGUI's UIImageButton: only held in an inspector field.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
