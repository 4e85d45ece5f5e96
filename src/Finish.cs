/*
 * A goal tile that fills when reached and then checks whether the level is won. Filled is 0 while
 * empty, 1 during the fill animation and 2 once done; Start registers value 20 with Game only for
 * an empty finish.
 */
using UnityEngine;

public class Finish : MonoBehaviour 
{
	int FX;
	int FY;
	public int Filled = 0;
	Vector2 offset;
	float activating = 0.0f;
	float victory = 0.0f;
	bool audioPaused = false;

	// Use this for initialization
	void Start () 
	{
		Game.PositionToTile(transform.position, out FX, out FY);
		if (Filled == 0) Game.SetField(FX, FY, 20);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Game.IgnoreUpdate()) return;
		if (activating > 0)
		{
			if (activating > 0.7) offset = new Vector2(0.0f, 0.5f);
			else if (activating > 0.6) offset = new Vector2(0.125f, 0.5f);
			else if (activating > 0.5) offset = new Vector2(0.25f, 0.5f);
			else if (activating > 0.4) offset = new Vector2(0.375f, 0.5f);
			else if (activating > 0.3) offset = new Vector2(0.50f, 0.5f);
			else if (activating > 0.2) offset = new Vector2(0.625f, 0.5f);
			else if (activating > 0.1) offset = new Vector2(0.75f, 0.5f);
			else offset = new Vector2(0.875f, 0.5f);

			// Starting at 1.4 and falling by 1.5 per second, the fill lasts about 0.93 s; the
			// first frame holds until the value drops to 0.7.
			activating -= Time.deltaTime * 1.5f;
			renderer.material.SetTextureOffset("_MainTex", offset);
			// Then waits 0.4 s before counting the finish and checking for victory.
			if (activating <= 0) victory = 0.4f;
		}
		if (victory > 0)
		{
			victory -= Time.deltaTime * 1.0f;
			if (victory <= 0)
			{
				if (Filled != 2)
				{
					Filled = 2;
					Game.TotalFinishes++;
				}
				GameObject[] finishes = GameObject.FindGameObjectsWithTag("Finish");
				bool levelWon = true;
				foreach (GameObject finishObj in finishes)
				{
					Finish finish = finishObj.GetComponent<Finish>();
					// A finish that is still filling will run this check itself when its own delay
					// ends, so this one stops here.
					if (finish.Filled == 1) return; // in progress of filling some finish positions (victory delay), skip next checks
					if (finish.Filled == 0) 
					{
						levelWon = false; // still some unfilled finish, break
						break;
					}
				}
				GameObject[] bugsLeft = GameObject.FindGameObjectsWithTag("Bug");
				// With no object tagged Bug left, the level counts as won even if some finishes
				// stay empty.
				if (bugsLeft.Length == 0) levelWon = true;
				if (levelWon) Game.LevelFinished();
			}
		}
	}

	public void Activate()
	{
		activating = 1.4f;
		particleSystem.Play();
		Filled = 1;
		if (Game.SETTING_Sound) audio.Play();
	}

	public bool IsFreeAtPosition(int fx, int fy)
	{
		return (fx == FX) && (fy == FY) && (Filled == 0);
	}

	public void AudioPause()
	{
		if (audio.isPlaying)
		{
			audioPaused = true;
			audio.Pause();
		}
	}

	public void AudioUnpause()
	{
		if (audioPaused) audio.Play();
		audioPaused = false;
	}
}
