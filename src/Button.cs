/*
 * Drives a sprite button whose look is one cell of a texture atlas. SetStatus turns a state number
 * into a cell counted from the button's own base cell, and SetIndex points the material's texture
 * offset and scale at that cell. Whenever Game.ButtonChange is positive, Update restyles the
 * button from shared Game state: group buttons copy the icon of their selected sub-button, the
 * music and sound toggles follow the settings, and game-control buttons are shown or moved away
 * according to Game.ButtonsVisible. Clicks go to Game.ButtonClicked, and the coroutines give a 0.2
 * s pressed look.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour 
{
	/// <summary>
	/// Base cell in the atlas; states are counted from here.
	/// </summary>
	public int rowNumber;
	public int colNumber;

	public int Status;

	/// <summary>
	/// Atlas grid size; both must be at least 1, since SetStatus divides by colCount and SetIndex
	/// by both.
	/// </summary>
	public int colCount = 1;
	public int rowCount = 1;
	
	// Use this for initialization
	void Start () 
	{
		SetStatus(0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Game.ButtonChange > 0) // update ui
		{
			string selectedName = string.Empty;
			if (Game.ButtonSelected != null)
				selectedName = Game.ButtonSelected.name;
			if (gameObject != Game.ButtonSelected)
			{
				// not selected => normal again
				if (name == "ButtonScene")
				{
					// A group button shows the cell of whichever of its sub-buttons is selected,
					// otherwise its plain state 0.
					if (selectedName == "ButtonSceneWall") SetIndex(2, 7);
					else if (selectedName == "ButtonScenePalm") SetIndex(0, 6);
					else if (selectedName == "ButtonSceneVase") SetIndex(1, 6);
					else SetStatus(0);
				}
				else if (name == "ButtonBugs")
				{
					if (selectedName == "ButtonBug1") SetIndex(0, 4);
					else if (selectedName == "ButtonBug2") SetIndex(1, 4);
					else if (selectedName == "ButtonBug3") SetIndex(2, 4);
					else SetStatus(0);
				}
				else if (name == "ButtonActive")
				{
					if (selectedName == "ButtonActiveFinish") SetIndex(0, 5);
					else if (selectedName == "ButtonActiveHole") SetIndex(1, 5);
					else if (selectedName == "ButtonActiveRuins") SetIndex(2, 5);
					else if (selectedName == "ButtonActiveGate") SetIndex(3, 5);
					else if (selectedName == "ButtonActiveTurn") SetIndex(4, 5);
					else if (selectedName == "ButtonActiveBall") SetIndex(5, 5);
					else if (selectedName == "ButtonActiveDiamond") SetIndex(6, 5);
					else SetStatus(0);
				}
				else if (name == "ButtonFloor")
				{
					SetStatus(0);
				}
				else if (name == "ButtonSelect")
				{
					if (Game.ButtonSelected == null) SetStatus(1);
					else SetStatus(0);
				}
			}
			// special cases
			if (name == "ButtonMusic")
			{
				if (Game.SETTING_Music) SetIndex(4, 7);
				else SetIndex(5, 7);
			}
			else if (name == "ButtonSound")
			{
				if (Game.SETTING_Sound) SetIndex(5, 6);
				else SetIndex(6, 6);
			}
			// buttons for game controls
			bool bVisible = false;
			// The trailing asterisk keeps a short name from matching inside a longer one, e.g.
			// ButtonActive* does not match ButtonActiveHole*.
			if (Game.ButtonsVisible.Contains(name + "*")) bVisible = true;
			if (bVisible)
			{
				renderer.enabled = true;
				// Hidden buttons sit 40 units further right; the x > 20 and x < 20 checks keep
				// repeated updates from shifting a button twice.
				if (transform.position.x > 20) transform.Translate(-40, 0, 0);
				if (name == "ButtonPlay")
				{
					if (Game.MODE == Game.MODE_PREVIEW)
					{
						transform.position = new Vector3(-11.75581f,16.325f,5);
						transform.localScale = new Vector3(4.1f,4.1f,1);
						SetIndex(1, 0);
					}
					else
					{
						transform.position = new Vector3(-11.46214f, 17.25929f, 5);
						transform.localScale = new Vector3(4.38f, 4.38f, 1);
						SetIndex(0, 0);
					}
				}
				else if (name == "ButtonBlock")
				{
					if (Game.ObjSelected == 41) SetStatus(1);
					else if (Game.ObjSelected == 42) SetStatus(0);
				}
				else if (name == "ButtonAutorun")
				{
					if (Game.ObjParam == 0) SetStatus(0);
					else if (Game.ObjParam == 2) SetStatus(1);
					else if (Game.ObjParam == 10) SetStatus(2);
					else if (Game.ObjParam == 20) SetStatus(3);
				}
			}
			else
			{
				renderer.enabled = false;
				if (transform.position.x < 20) transform.Translate(40, 0, 0);
			}
		}
	}

	public void SetStatus(int st)
	{
		Status = st;
		// States run along the row and then wrap: with colCount 4, Status 5 gives column offset 1
		// and row offset 1.
		int colOffset = Status % colCount;
		int rowOffset = Status / colCount;
		SetIndex(colNumber + colOffset, rowNumber + rowOffset);
	}

	public void SetIndex(int col, int row)
	{
		float colSize = 1.0f / colCount;
		float rowSize = 1.0f / rowCount;
		Vector2 scale = new Vector2(colSize, rowSize);
		float dx = col * scale.x;
		// Row 0 is the top of the texture, since UV y grows upward: with rowCount 8, row 7 gives
		// dy = 1 - 0.125 - 0.875 = 0.
		float dy = 1 - scale.y - row * scale.y;
		Vector2 offset = new Vector2(dx, dy);
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", scale);
	}

	void OnMouseDown()
	{
		// Clicks are ignored while any of these Game flags is non-zero.
		if (Game.moding != 0 || Game.ModeSetting != 0 || Game.pausing != 0) return;
		if (Game.SETTING_Sound) audio.Play();
		Game.ButtonClicked(gameObject);
	}

	public void AnimateClick()
	{
		StartCoroutine(ButtonPause());
	}
	
	IEnumerator ButtonPause()
	{
		SetStatus(1);
		yield return new WaitForSeconds(0.2f);
		SetStatus(0);
	}

	public void AnimateClickVertical()
	{
		StartCoroutine(ButtonPauseVertical());
	}
	
	IEnumerator ButtonPauseVertical()
	{
		SetIndex(colNumber, rowNumber + 1);
		yield return new WaitForSeconds(0.2f);
		SetIndex(colNumber, rowNumber);
	}
}
