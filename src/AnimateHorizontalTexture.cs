using UnityEngine;

//-- Script to control horizontal scrolling of a given texture
public class AnimateHorizontalTexture : MonoBehaviour
{
	//-- period, in seconds, to cycle through full range of textures
    private const float _cycleTime = 2.0f;
 
	//-- track total elapsed time of the script
    private float _elapsedTime = 0.0f;
 
    // Update is called once per frame
    void Update()
	{
		//-- track elapsed time
        _elapsedTime += Time.deltaTime;
		
		//-- if we're past the cycle time, reset the elapsed time back to zero (as there is nothing else to do)
        if (_elapsedTime > _cycleTime) {
            // Subtracting instead of zeroing keeps the overshoot, so the loop stays in step at low
            // frame rates.
            _elapsedTime -= _cycleTime;
        }
		
		//-- compute the current X offset for the texture panning
		//-- We need the texture to wrap for this to really work properly, otherwise the texture will
		//-- just continue to pan without ever looping.
        Vector2 textureOffset = new Vector2(Mathf.Lerp(0.0f, 1.0f, _elapsedTime/_cycleTime),
                                            renderer.sharedMaterial.GetTextureOffset("_MainTex").y);
		
		//-- set the texture offset so that it pans (in this case horizontally)
        renderer.sharedMaterial.SetTextureOffset("_MainTex", textureOffset);
    }
}
