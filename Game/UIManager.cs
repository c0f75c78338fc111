/*
 * Declares an empty UIManager component with no fields or behaviour.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
}
