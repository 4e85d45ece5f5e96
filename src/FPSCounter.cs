/*
 * Shows a development overlay with the frame rate, Game.TotalTouches and Game.levelStars entries 0
 * to 2, only while Game.DEVELOPMENT is set.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(GUIText))]
public class FPSCounter : MonoBehaviour 
{
	public float frequency = 0.5f; // update FPS text every 0.5s
	public int FramesPerSec { get; protected set; }
	
	void  Start () 
	{
		StartCoroutine(FPS());
	}

	void OnGUI()
	{
		if (Game.DEVELOPMENT)
		{
			GUI.Label(new Rect(4, Screen.height - 25 + 4, 600, 40), 
				FramesPerSec.ToString() + " fps | " +
				Game.TotalTouches + " touches | " +
				"***[" + Game.levelStars[0] + "]**[" + Game.levelStars[1] + "]*[" + Game.levelStars[2] + "]");
		}
	}

	IEnumerator FPS() 
	{
		for(;;)
		{
			int lastFrameCount = Time.frameCount;
			float lastTime = Time.realtimeSinceStartup;
			yield return new WaitForSeconds(frequency);
			
			float timeSpan = Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;
			// Frames divided by real seconds in the window: 30 frames in 0.5 s gives 60.
			FramesPerSec = Mathf.RoundToInt( frameCount / timeSpan );
		}
	}
}
