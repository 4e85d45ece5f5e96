/*
 * A tile the player touches to make it crumble: Start registers value 30 for its tile with Game,
 * Activate marks the tile -30, and Update plays a two-stage crumble once Game.Mask reports -30
 * there, then destroys the object.
 */
using UnityEngine;

public class Decay : MonoBehaviour 
{
	int FX;
	int FY;
	Vector2 offset;
	float activating = 0.0f;
	int activated = 0;
	AudioSource audioDecay1, audioDecay2;
	
	// Use this for initialization
	void Start () 
	{
		AudioSource[] audioSources = GetComponents<AudioSource>();
		// Expects at least two AudioSource components: the first plays on touch, the second when
		// the crumble starts.
		audioDecay1 = audioSources[0];
		audioDecay2 = audioSources[1];

		Game.PositionToTile(transform.position, out FX, out FY);
		Game.SetField(FX, FY, 30);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Game.IgnoreUpdate()) return;
		if (activated == 0) return;
		if ((activated == 1) && (Game.Mask(FX, FY) == -30))
		{
			activated = 2;
			activating = 0.7f;
			particleSystem.Play();
			if (Game.SETTING_Sound) audioDecay2.Play();
		}
		if (activated > 1)
		{
			// activating starts at 0.7 and drops by 1 per second, so each atlas frame shows for
			// about 0.1 s and the object is destroyed after roughly 0.7 s.
			if (activating > 0.6) offset = new Vector2(0.25f, 0.25f);
			else if (activating > 0.5) offset = new Vector2(0.375f, 0.25f);
			else if (activating > 0.4) 
			{
				offset = new Vector2(0.50f, 0.25f);
				// The second particle burst fires only once, when the countdown first falls to 0.5
				// or below.
				if (activated == 2) 
				{
					activated = 3;
					particleSystem.Play();
				}
			}
			else if (activating > 0.3) offset = new Vector2(0.625f, 0.25f);
			else if (activating > 0.2) offset = new Vector2(0.75f, 0.25f);
			else if (activating > 0.1) offset = new Vector2(0.875f, 0.25f);
			else offset = new Vector2(0.875f, 0.25f);

			activating -= Time.deltaTime * 1.0f;
			renderer.material.SetTextureOffset("_MainTex", offset);
			if (activating < 0) 
			{
				Destroy(gameObject);
			}
		}
	}
	
	public void Activate()
	{
		activated = 1;
		activating = 0.0f;
		Game.SetField(FX, FY, -30);
		offset = new Vector2(0.125f, 0.25f);
		renderer.material.SetTextureOffset("_MainTex", offset);
		particleSystem.Play();
		Game.TotalDecays++;
		if (Game.SETTING_Sound) audioDecay1.Play();
	}

	public bool IsFreeAtPosition(int fx, int fy)
	{
		return (fx == FX) && (fy == FY);
	}

	void OnMouseDown()
	{
		if (Game.IgnoreMousedown()) return;
		Game.lastTouched = gameObject;
		if (activated != 0) return;
		Activate();
		Game.TotalTouches++;
	}

	void OnMouseOver()
	{
		// Dragging with the button held activates each tile passed over; lastTouched stops the
		// same tile from firing again and again.
		if (Input.GetMouseButton(0) && (Game.lastTouched != gameObject)) OnMouseDown();
	}
}
