/*
 * On every OnGUI call, which may run several times a frame, sets the sprite's scale to the label's
 * scale times its relative size plus the offsets. For example, 20 × 5 + xOffset on the x axis.
 */
using UnityEngine;

public class SpriteMatchTextLength : MonoBehaviour {
	//make a sprite the same width of the specified text
	
	public UILabel textToMatch;
	public UISprite slicedTexture;
	
	public float yOffset;
	public float xOffset;
	
	void OnGUI(){
		Vector3 labelScale = textToMatch.transform.localScale;
		Vector3 labelRelativeSize = textToMatch.relativeSize;
		
		Vector3 newScale = slicedTexture.transform.localScale;
		
		newScale.x = (labelScale.x * labelRelativeSize.x) + xOffset;
		newScale.y = (labelScale.y * labelRelativeSize.y) + yOffset;
		
		slicedTexture.transform.localScale = newScale;
	}
}
