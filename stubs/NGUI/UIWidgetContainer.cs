// Replacement for NGUI's UIWidgetContainer: the base of NGUI's controls.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
