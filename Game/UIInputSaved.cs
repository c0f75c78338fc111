/*
 * Declares no members, so it behaves exactly like UIInput.
 */
using UnityEngine;

public class UIInputSaved : UIInput
{
}
