using UnityEngine;
using System.Collections;

// Animates the object by tiling its texture
//
// Place all animation frames on a single texture
// Each frame has a size of 1/x (for horizontal tilling) and 1/y (vertical tilling), where x and y are the patches numbers

class AnimateTileTexture : MonoBehaviour 
{
    /// <summary>
    /// Starts at 0 but is incremented before first use, so frame 1 is shown first.
    /// </summary>
    private int index = 0;
	
	//-- number of columns in the texture
	public int columns = 1;
	
	//-- number of rows in the texture
	public int rows = 8;
	
	//-- desired frame rate to play the animation
	public float framesPerSecond = 15f;
	
	// Use this for initialization
	void Start()
	{
		// Frames advance on a timer, not per Update, so playback speed does not depend on frame
		// rate.
		StartCoroutine(updateTiling());
	}
	
	IEnumerator updateTiling()
    {
		while (true)
		{
			//-- move to the next index
			index++;
			// Wraps after the last cell; with 1 column and 8 rows, index runs 0 to 7.
			if (index >= rows * columns) {
				index = 0;	
			}
			
	        //-- compute index offset
	        Vector2 offset = new Vector2((float) index / columns - (index / columns), 	//-- x
	                                     (float) (index / columns) / rows);				//-- y
			
	        //-- apply offset to texture material
	        renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
	
	        //-- Wait for a little bit
			yield return new WaitForSeconds(1f / framesPerSecond);
		}
    }
}
