// Replacement for NGUI's UIDragPanel: only held in an inspector field; dragging is not simulated.
using UnityEngine;

public class UIDragPanel : MonoBehaviour
{
}
