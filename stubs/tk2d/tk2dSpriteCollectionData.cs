// Replacement for 2D Toolkit's tk2dSpriteCollectionData (a sprite collection asset): only named as a
// parameter type by tk2dRuntime.ISpriteCollectionForceBuild.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
