/*
 * Drives one board creature per GameObject: each frame Update converts the world position into a
 * grid cell (FX, FY) and a target cell (DX, DY), and walks toward the target. Only when the
 * creature sits on the target cell's center does it consult Game's field and mask grids to choose
 * its next target or heading. At those stops it can trigger cell items, attach and push a Sphere,
 * and pick turns by Type. While moving it writes its current and target cells into Game's mask.
 * Mouse input toggles Move between running and stopping. Sphere and Game code call the public
 * mask, path and detach methods to keep shared board state consistent.
 */
using System;
using UnityEngine;

public class Bug : MonoBehaviour
{
	/// <summary>
	/// Behavior variant 1, 2 or 3: selects tints, animation rows and the turn preference at
	/// junctions, and Type 3 also records visited cells in PATH and cannot be toggled by mouse.
	/// </summary>
	public int Type = 1;
	
	public bool Small;
	/// <summary>
	/// Run state: 2 means walking, 1 means a stop was requested and is applied at the next cell
	/// center, and 0 means stopped.
	/// </summary>
	public int Move;
	public int Dir = 1; // 0=none, 1=right, 2=down, 3=left, 4=up
	public int LastDir = 1;
	public int Speed = 50;
	/// <summary>
	/// Seconds before a walking creature starts; while non-zero the per-frame step is zero and no
	/// cell decisions are made.
	/// </summary>
	public float StartDelay;
	
	/// <summary>
	/// Finish sequence stage: 0 none, 1 turning and growing on the finish cell, 2 Finish node
	/// activated and fading out.
	/// </summary>
	private int Finishing;
	private float FinishingTime;
	
	private GameObject Zzz;
	
	private float centerTolerance = 0.1f;
	private float moveTolerance = 1f;
	
	/// <summary>
	/// Current grid cell derived from the world position each frame.
	/// </summary>
	private int FX;
	private int FY;
	private float RX;
	private float RY;
	/// <summary>
	/// Offset from the current cell's center to the world position, used to test whether the
	/// creature is centered.
	/// </summary>
	private float CX;
	private float CY;
	/// <summary>
	/// Target grid cell; -1 means unset, and the first Update copies the current cell in.
	/// </summary>
	private int DX = -1;
	private int DY = -1;
	
	/// <summary>
	/// Turn progress, running from 1 down to 0 while the heading is interpolated from angleOld to
	/// angleNew.
	/// </summary>
	private float rotate;
	private float angleOld;
	private float angleNew;
	/// <summary>
	/// Seconds left of the click reaction; while positive, movement and cell decisions are
	/// suspended.
	/// </summary>
	private float touched;
	
	private GameObject attachedSphere;
	private Sphere attachedSphereScript;
	private bool pushingSphere;
	/// <summary>
	/// Seconds the pushing sound keeps playing after the last push; refreshed to 0.25 on every
	/// pushed frame.
	/// </summary>
	private float pushingSphereDecay;
	private bool touchReset;
	/// <summary>
	/// Direction the attached sphere travels in, using the same 1 to 4 codes as Dir; it can differ
	/// from Dir when the sphere is steered around a corner.
	/// </summary>
	private int sphereDir;
	
	/// <summary>
	/// Per-cell visit counter for Type 3: the higher the value, the more recently the cell was
	/// entered; PathVal reads it for turn choices.
	/// </summary>
	private int[,] PATH = new int[Game.BOARD_W, Game.BOARD_H];
	private int PathStep;
	private int PathX = -1;
	private int PathY = -1;

	/// <summary>
	/// Resize animation progress, counting from 1 down to 0; while positive, Update returns early
	/// after animating scale and emission.
	/// </summary>
	private float sizing;
	
	private Anim animScript;
	
	/// <summary>
	/// Filled from the AudioSource components by index in Start; the paused flags below remember
	/// which ones AudioPause stopped.
	/// </summary>
	private AudioSource audioActivated;
	private AudioSource audioDeactivated;
	private AudioSource audioRunning;
	private AudioSource audioEnlarging;
	private AudioSource audioShrinking;
	private AudioSource audioPushing;
	
	private bool audioActivatedPaused;
	private bool audioDeactivatedPaused;
	private bool audioRunningPaused;
	private bool audioEnlargingPaused;
	private bool audioShrinkingPaused;
	private bool audioPushingPaused;
	
	void Start()
	{
		// Assumes at least six AudioSource components, in the fixed order activated, deactivated,
		// running, enlarging, shrinking, pushing; fewer than six would throw here.
		AudioSource[] componentsAudio = GetComponents<AudioSource>();
		audioActivated = componentsAudio[0];
		audioDeactivated = componentsAudio[1];
		audioRunning = componentsAudio[2];
		audioEnlarging = componentsAudio[3];
		audioShrinking = componentsAudio[4];
		audioPushing = componentsAudio[5];
		
		animScript = gameObject.GetComponent<Anim>();
		
		// clear path
		for (int Y = 0; Y < Game.BOARD_H; Y++)
		{
			for (int X = 0; X < Game.BOARD_W; X++)
			{
				PATH[X, Y] = 0;
			}
		}
	}
	
	void Update()
	{
		// All movement, state and audio work is skipped for the frame when Game reports updates
		// should be ignored.
		if (Game.IgnoreUpdate())
			return;
		
		// position
		RX = transform.position.x;
		RY = transform.position.y;
		
		// Cells are 4 units wide, and cell 0 is centered at x = -10 (y = -14); the +2 offsets
		// round to the nearest center. Example: RX = -7.9 gives floor(4.1 / 4) = 1, and CX = 1*4 -
		// 10 + 7.9 = 1.9.
		FX = (int) Mathf.Floor((RX + 10f + 2f) / 4f);
		FY = (int) Mathf.Floor((RY + 14f + 2f) / 4f);
		
		if (DX == -1)
			DX = FX;
		
		if (DY == -1)
			DY = FY;
		
		CX = (FX * 4f) - 10f - RX;
		CY = (FY * 4f) - 14f - RY;
		
		// Centered means within 0.1 units of the cell center on both axes; the move-step snapping
		// below is what makes the creature land inside this tolerance.
		bool centered = (Mathf.Abs(CX) < centerTolerance && Mathf.Abs(CY) < centerTolerance);
		
		int DistanceX = 0;
		int DistanceY = 0;
		
		// With no direction the target is pinned to the current cell, so the creature stays where
		// it is.
		if (Dir == 0)
		{
			DX = FX;
			DY = FY;
		}
		
		// During the start delay the step distance stays zero, so the creature holds position;
		// otherwise the unit step follows Dir, with up (4) as +Y and down (2) as -Y.
		if (StartDelay != 0)
		{
		} else
		{
			if (Dir == 1)
				DistanceX = 1;
			else if (Dir == 3)
				DistanceX = -1;
			else if (Dir == 4)
				DistanceY = 1;
			else if (Dir == 2)
				DistanceY = -1;
		}
		
		// Decisions are made only once the creature has reached its target cell's center and is
		// not turning, reacting to a click or waiting out a start delay; between cells it just
		// keeps moving toward DX, DY.
		if (DX == FX && DY == FY && centered && rotate == 0 && touched == 0 && StartDelay == 0)
		{
			// masks
			int Tile = Game.Field(FX, FY);
			
			// A field value of -30 is treated exactly like 0 by every check below.
			if (Tile == -30)
				Tile = 0;
			
			// decay
			if (Tile == 30 && !Small)
			{
				GameObject[] nodes = GameObject.FindGameObjectsWithTag("Decay");
				foreach (GameObject node in nodes)
				{
					Decay nodeScript = node.GetComponent<Decay>();
					if (nodeScript.IsFreeAtPosition(FX, FY))
					{
						nodeScript.Activate();
						break;
					}
				}
			}
			
			// enlarge
			if (Tile == 33)
			{
				// The cell is cleared before the matching Diamond is looked up, so the item acts
				// once; the toggle below both shrinks and enlarges.
				Game.SetField(FX, FY, 0);
				
				GameObject[] nodes = GameObject.FindGameObjectsWithTag("Diamond");
				foreach (GameObject node in nodes)
				{
					Diamond nodeScript = node.GetComponent<Diamond>();
					if (nodeScript.IsFreeAtPosition(FX, FY))
					{
						Destroy(node);
						
						Small = !Small;
						sizing = 1f;
						
						// Any attached sphere is released before resizing begins.
						if (attachedSphere != null)
						{
							attachedSphereScript.Detach();
						}
						
						if (Small)
						{
							particleSystem.startSize = 2f;
						} else
						{
							particleSystem.startSize = 3f;
						}
						
						// audio
						if (Game.SETTING_Sound)
						{
							if (audioRunning.isPlaying)
								audioRunning.Stop();
							if (audioPushing.isPlaying)
								audioPushing.Stop();
							if (Small)
							{
								audioShrinking.Play();
							} else
							{
								audioEnlarging.Play();
							}
						}
						
						break;
					}
				}
			}
			
			// scarab finish
			if (Tile == 20 && Finishing == 0)
			{
				// The cell is rewritten before the finish sequence starts, so this branch cannot
				// fire again for it; any sphere is released.
				Game.SetField(FX, FY, -21);
				if (attachedSphere != null)
				{
					attachedSphereScript.Detach();
				}
				
				Finishing = 1;
			}
				
			// sizing
			if (sizing > 0)
			{
				if (Small)
				{
					sizing -= 2f * Time.deltaTime;
					if (sizing < 0)
						sizing = 0;
					
					float scale = 1;
					scale = Mathf.Lerp(3.5f, 2.75f, 1f - sizing);
					transform.localScale = new Vector3(scale, scale, 1);
					
					if (Type == 1) {
						renderer.material.SetColor ("_Emission", new Color(Mathf.Lerp(0, 57f/256f, 1-sizing), Mathf.Lerp(0f, 28f/256f, 1-sizing), Mathf.Lerp(0f, 0f, 1-sizing), 1));
					} else if (Type == 2) {
						renderer.material.SetColor ("_Emission", new Color(Mathf.Lerp(0, 69f/256f, 1-sizing), Mathf.Lerp(0f, 1f/256f, 1-sizing), Mathf.Lerp(0f, 0f, 1-sizing), 1));
					} else if (Type == 3) {
						renderer.material.SetColor ("_Emission", new Color(Mathf.Lerp(0, 9f/256f, 1-sizing), Mathf.Lerp(0f, 67f/256f, 1-sizing), Mathf.Lerp(0f, 0f, 1-sizing), 1));
					}
				} else
				{
					sizing -= 0.75f * Time.deltaTime;
					if (sizing < 0)
						sizing = 0;
					
					float scale = 1;
					if (sizing > 0.8)
					{
						// Piecewise bounce example: at sizing 0.9 the factor is 5 * 0.1 = 0.5,
						// giving scale 3.0; once sizing falls to 0.25 or below, the scale snaps to
						// 3.5 and sizing ends.
						scale = Mathf.Lerp(2.75f, 3.25f, 5 * (sizing - 0.8f));
					} else if (sizing > 0.75)
					{
						scale = Mathf.Lerp(3.25f, 3, 20 * (sizing - 0.75f));
					} else if (sizing > 0.5)
					{
						scale = Mathf.Lerp(3, 3.5f, 5 * (sizing - 0.5f));
					} else if (sizing > 0.45)
					{
						scale = Mathf.Lerp(3.5f, 3.25f, 20 * (sizing - 0.45f));
					} else if (sizing > 0.25)
					{
						scale = Mathf.Lerp(3.25f, 3.75f, 5 * (sizing - 0.25f));
					} else
					{
						sizing = 0;
						scale = 3.5f;
					}
					
					transform.localScale = new Vector3(scale, scale, 1);
					if (Type == 1) {
						renderer.material.SetColor ("_Emission", new Color(Mathf.Lerp(57f/256f, 0, 1-sizing), Mathf.Lerp(28f/256f, 0, 1-sizing), Mathf.Lerp(0f, 0f, 1-sizing), 1));
					} else if (Type == 2) {
						renderer.material.SetColor ("_Emission", new Color(Mathf.Lerp(69f/256f, 0, 1-sizing), Mathf.Lerp(1f/256f, 0, 1-sizing), Mathf.Lerp(0f, 0f, 1-sizing), 1));
					} else if (Type == 3) {
						renderer.material.SetColor ("_Emission", new Color(Mathf.Lerp(9f/256f, 0, 1-sizing), Mathf.Lerp(67f/256f, 0, 1-sizing), Mathf.Lerp(0f, 0f, 1-sizing), 1));
					}
				}
				
				// Masks are written here because the early return below skips the usual
				// end-of-frame mask writes.
				if (Finishing == 0)
				{
					Game.SetMask(FX, FY, -5);
					Game.SetMask(DX, DY, -5);
				}
				
				return;
			}
			
			// scarab finish
			if (Finishing > 0)
			{
				DistanceX = 0;
				DistanceY = 0;
				
				if (Dir != 4)
				{
					Dir = 4;
					
				} else
				{
					FinishingTime += Time.deltaTime * 2;
					
					if (transform.localScale.x < 3.5f)
					{
						sizing = 0;
						Small = false;
						
						float scale = transform.localScale.x;
						scale += 4f * Time.deltaTime;
						if (scale > 3.5f)
							scale = 3.5f;
						transform.localScale = new Vector3(scale, scale, 1);
					} else if (FinishingTime >= 0 && Finishing == 1)
					{
						Finishing = 2;
						
						GameObject[] nodes = GameObject.FindGameObjectsWithTag("Finish");
						foreach (GameObject node in nodes)
						{
							Finish nodeScript = node.GetComponent<Finish>();
							if (nodeScript.IsFreeAtPosition(FX, FY))
							{
								nodeScript.Activate();
								break;
							}
						}
					} else if (FinishingTime >= 1) {
						
						Destroy(gameObject);
						
					} else
					{
						Color color = new Color(1, 1, 1, 1f - FinishingTime);
						renderer.material.color = color;
					}
				}
			}
			
			// move
			if (Move == 1)
			{
				Move = 0;
				
				if (attachedSphere)
				{
					attachedSphereScript.Detach();
				}
			}
			else if (Move == 2 && Finishing == 0)
			{
				bool found = false;
				// Mask value of the cell straight ahead, read before any direction change below;
				// it is used later by the "sphere check" fallback.
				int nTile = Game.Mask(FX + DistanceX, FY + DistanceY);
				
				bool noMoveRight = false;
				bool noMoveDown = false;
				bool noMoveLeft = false;
				bool noMoveUp = false;
				
				// Each corner tile value blocks leaving the cell in two directions; the flags only
				// restrict the plain straight moves and fallbacks further down.
				if (Tile == -4) // right-up
				{
					noMoveRight = true;
					noMoveDown = true;
				}
				if (Tile == -1) // up-left
				{
					noMoveDown = true;
					noMoveLeft = true;
				}
				if (Tile == -2) // left-down
				{
					noMoveLeft = true;
					noMoveUp = true;
				}
				if (Tile == -3) // down-right
				{
					noMoveUp = true;
					noMoveRight = true;
				}
				
				// change direction on corners
				if (!Small)
				{
					if (Tile == -4 && Dir == 1 && Game.PureMask(FX, FY + 1) == -99)
					{ // right-down: right -> up
						Dir = 4;
						DistanceX = 0;
						DistanceY = 0;
						found = true;
					} else if (Tile == -3 && Dir == 4 && Game.PureMask(FX - 1, FY) == -99)
					{ // right-up: up -> left
						Dir = 3;
						DistanceX = 0;
						DistanceY = 0;
						found = true;
					} else if (Tile == -2 && Dir == 3 && Game.PureMask(FX, FY - 1) == -99)
					{ // left-up: left -> down
						Dir = 2;
						DistanceX = 0;
						DistanceY = 0;
						found = true;
					} else if (Tile == -1 && Dir == 2 && Game.PureMask(FX + 1, FY) == -99)
					{ // left-down: down -> right
						Dir = 1;
						DistanceX = 0;
						DistanceY = 0;
						found = true;
					} else if (Tile == -4 && Dir == 2 && Game.PureMask(FX - 1, FY) == -99)
					{ // right-down: down -> left
						Dir = 3;
						DistanceX = 0;
						DistanceY = 0;
						found = true;
					} else if (Tile == -1 && Dir == 3 && Game.PureMask(FX, FY + 1) == -99)
					{ // left-down: left -> up
						Dir = 4;
						DistanceX = 0;
						DistanceY = 0;
						found = true;
					} else if (Tile == -3 && Dir == 1 && Game.PureMask(FX, FY - 1) == -99)
					{ // right-up: right -> down
						Dir = 2;
						DistanceX = 0;
						DistanceY = 0;
						found = true;
					} else if (Tile == -2 && Dir == 4 && Game.PureMask(FX + 1, FY) == -99)
					{ // left-up: up -> right
						Dir = 1;
						DistanceX = 0;
						DistanceY = 0;
						found = true;
					}
					
					// The cell tested is the one ahead; after a corner turn, the step is zero, so
					// it is the current cell. Joining also needs the current tile not to block the
					// approach for this Dir.
					if (attachedSphere == null && Game.PureMask(FX + DistanceX, FY + DistanceY) == -99)
					{
						// join sphere
						if (Tile >= 0 ||
							Tile == -4 && (Dir == 3 || Dir == 4) ||
							Tile == -1 && (Dir == 4 || Dir == 1) ||
							Tile == -2 && (Dir == 1 || Dir == 2) ||
							Tile == -3 && (Dir == 2 || Dir == 3)
							)
						{
							GameObject[] nodes = GameObject.FindGameObjectsWithTag("Sphere");
							foreach (GameObject node in nodes)
							{
								Sphere nodeScript = node.GetComponent<Sphere>();
								if (nodeScript.IsFreeAtPosition(FX + DistanceX, FY + DistanceY))
								{
									// The first sphere reporting itself free at that cell is
									// attached, and initially travels the same way as the
									// creature.
									nodeScript.Attach(gameObject);
									attachedSphere = node;
									attachedSphereScript = nodeScript;
									sphereDir = Dir; // sphere follows bug
									
									break;
								}
							}
						}
					}
					
					// With a sphere attached, the creature advances one cell straight only if the
					// cell ahead is open and the sphere's next cell (two ahead) has an accepted
					// mask value.
					if (attachedSphere != null)
					{
						// change direction to find path
						if (Dir == 1 && Game.Field(FX + 1, FY) >= 0 && Tile != -4 && Tile != -3)
						{ // right
							if (Game.Mask(FX + 2, FY) >= 0 || Game.Mask(FX + 2, FY) == -4 || Game.Mask(FX + 2, FY) == -3 || Game.Mask(FX + 2, FY) == -15)
							{
								Dir = 1;
								DX = FX + 1;
								DistanceX = 0;
								DistanceY = 0;
								found = true;
							}
						}
						else if (Dir == 3 && Game.Field(FX - 1, FY) >= 0 && Tile != -1 && Tile != -2)
						{ // left
							if (Game.Mask(FX - 2, FY) >= 0 || Game.Mask(FX - 2, FY) == -1 || Game.Mask(FX - 2, FY) == -2 || Game.Mask(FX - 2, FY) == -15)
							{
								Dir = 3;
								DX = FX - 1;
								DistanceX = 0;
								DistanceY = 0;
								found = true;
							}
						}
						else if (Dir == 2 && Game.Field(FX, FY - 1) >= 0 && Tile != -4 && Tile != -1)
						{ // down
							if (Game.Mask(FX, FY - 2) >= 0 || Game.Mask(FX, FY - 2) == -4 || Game.Mask(FX, FY - 2) == -1 || Game.Mask(FX, FY - 2) == -15)
							{
								Dir = 2;
								DY = FY - 1;
								DistanceX = 0;
								DistanceY = 0;
								found = true;
							}
						}
						else if (Dir == 4 && Game.Field(FX, FY + 1) >= 0 && Tile != -2 && Tile != -3)
						{ // up
							if (Game.Mask(FX, FY + 2) >= 0 || Game.Mask(FX, FY + 2) == -3 || Game.Mask(FX, FY + 2) == -2 || Game.Mask(FX, FY + 2) == -15)
							{
								Dir = 4;
								DY = FY + 1;
								DistanceX = 0;
								DistanceY = 0;
								found = true;
							}
						}
						
						// ---------------------- find path for sphere- ------------------------
						if (!found)
						{
							if (Dir == 1 && Game.Field(FX + 1, FY) == -4)
							{ // right, right-down
								if (Game.Mask(FX + 1, FY + 1) >= 0 || Game.Mask(FX + 1, FY + 1) == -2 || Game.Mask(FX + 1, FY + 1) == -3 || Game.Mask(FX + 1, FY + 1) == -15)
								{ // go down
									Dir = 1;
									sphereDir = 4;
									DX = FX + 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							} else if (Dir == 1 && Game.Field(FX + 1, FY) == -3)
							{ // right, right-up
								if (Game.Mask(FX + 1, FY - 1) >= 0 || Game.Mask(FX + 1, FY - 1) == -4 || Game.Mask(FX + 1, FY - 1) == -1 || Game.Mask(FX + 1, FY - 1) == -15)
								{ // go up
									Dir = 1;
									sphereDir = 2;
									DX = FX + 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							} else if (Dir == 3 && Game.Field(FX - 1, FY) == -1)
							{ // left, left-down
								if (Game.Mask(FX - 1, FY + 1) >= 0 || Game.Mask(FX - 1, FY + 1) == -2 || Game.Mask(FX - 1, FY + 1) == -3 || Game.Mask(FX - 1, FY + 1) == -15)
								{ // go down
									Dir = 3;
									sphereDir = 4;
									DX = FX - 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							} else if (Dir == 3 && Game.Field(FX - 1, FY) == -2)
							{ // left, left-up
								if (Game.Mask(FX - 1, FY - 1) >= 0 || Game.Mask(FX - 1, FY - 1) == -4 || Game.Mask(FX - 1, FY - 1) == -1 || Game.Mask(FX - 1, FY - 1) == -15)
								{ // go up
									Dir = 3;
									sphereDir = 2;
									DX = FX - 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							} else if (Dir == 2 && Game.Field(FX, FY - 1) == -4)
							{ // down, right-down
								if (Game.Mask(FX - 1, FY - 1) >= 0 || Game.Mask(FX - 1, FY - 1) == -1 || Game.Mask(FX - 1, FY - 1) == -2 || Game.Mask(FX - 1, FY - 1) == -15)
								{ // go left
									Dir = 2;
									sphereDir = 3;
									DY -= 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							} else if (Dir == 2 && Game.Field(FX, FY - 1) == -1)
							{ // down, left-down
								if (Game.Mask(FX + 1, FY - 1) >= 0 || Game.Mask(FX + 1, FY - 1) == -4 || Game.Mask(FX + 1, FY - 1) == -3 || Game.Mask(FX + 1, FY - 1) == -15)
								{ // go right
									Dir = 2;
									sphereDir = 1;
									DY = FY - 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							} else if (Dir == 4 && Game.Field(FX, FY + 1) == -3)
							{ // up, right-up
								if (Game.Mask(FX - 1, FY + 1) >= 0 || Game.Mask(FX - 1, FY + 1) == -1 || Game.Mask(FX - 1, FY + 1) == -2 || Game.Mask(FX - 1, FY + 1) == -15)
								{ // go left
									Dir = 4;
									sphereDir = 3;
									DY += 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							} else if (Dir == 4 && Game.Field(FX, FY + 1) == -2)
							{ // up, left-up
								if (Game.Mask(FX + 1, FY + 1) >= 0 || Game.Mask(FX + 1, FY + 1) == -4 || Game.Mask(FX + 1, FY + 1) == -3 || Game.Mask(FX + 1, FY + 1) == -15)
								{ // go right
									Dir = 4;
									sphereDir = 1;
									DY = FY + 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							}
						}
						
						// No straight or deflected path exists for the sphere, so it is released,
						// and this frame neither moves nor turns.
						if (!found)
						{
							attachedSphereScript.Detach();
						}
					}
				}
				
				// normal direction follow (with corners)
				if (!found && attachedSphere == null)
				{
					// next tile free
					if (Dir == 1 && Game.Mask(FX + 1, FY) >= 0 && !noMoveRight)
					{
						DX = FX + 1;
						found = true;
					} else if (Dir == 3 && Game.Mask(FX - 1, FY) >= 0 && !noMoveLeft)
					{
						DX = FX - 1;
						found = true;
					} else if (Dir == 4 && Game.Mask(FX, FY + 1) >= 0 && !noMoveUp)
					{
						DY = FY + 1;
						found = true;
					} else if (Dir == 2 && Game.Mask(FX, FY - 1) >= 0 && !noMoveDown)
					{
						DY = FY - 1;
						found = true;
					}
					
					if (!found)
					{
						// corners
						if (Tile == -4 || Tile == -1)
						{
							if (Dir == 1 || Dir == 3)
							{ // up
								if (Game.Mask(FX, FY + 1) >= 0 || Game.Mask(FX, FY + 1) == -2 || Game.Mask(FX, FY + 1) == -3)
								{
									Dir = 4;
									DY = FY + 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							}
						}
						if (!found && (Tile == -4 || Tile == -3))
						{
							if (Dir == 2 || Dir == 4)
							{ // left
								if (Game.Mask(FX - 1, FY) >= 0 || Game.Mask(FX - 1, FY) == -1 || Game.Mask(FX - 1, FY) == -2)
								{
									Dir = 3;
									DX = FX - 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							}
						}
						if (!found && (Tile == -1 || Tile == -2))
						{
							if (Dir == 2 || Dir == 4)
							{ // right
								if (Game.Mask(FX + 1, FY) >= 0 || Game.Mask(FX + 1, FY) == -4 || Game.Mask(FX + 1, FY) == -3)
								{
									Dir = 1;
									DX = FX + 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							}
						}
						if (!found && (Tile == -3 || Tile == -2))
						{
							if (Dir == 1 || Dir == 3)
							{ // down
								if (Game.Mask(FX, FY - 1) >= 0 || Game.Mask(FX, FY - 1) == -4 || Game.Mask(FX, FY - 1) == -1)
								{
									Dir = 2;
									DY = FY - 1;
									DistanceX = 0;
									DistanceY = 0;
									found = true;
								}
							}
						}
					}
					
					if (!found)
					{
						// sphere check
						if (nTile == -4 || nTile == -3)
						{
							if (Dir == 1 && !noMoveRight)
							{
								DX = FX + 1;
								found = true;
							}
						}
						if (nTile == -4 || nTile == -1)
						{
							if (Dir == 2 && !noMoveDown)
							{
								DY = FY - 1;
								found = true;
							}
						}
						if (nTile == -1 || nTile == -2)
						{
							if (Dir == 3 && !noMoveLeft)
							{
								DX = FX - 1;
								found = true;
							}
						}
						if (nTile == -2 || nTile == -3)
						{
							if (Dir == 4 && !noMoveUp)
							{
								DY = FY + 1;
								found = true;
							}
						}
					}
					
					// Nothing reachable ahead, so pick a perpendicular heading; the step stays
					// zero this frame, and the move is planned again once the turn animation
					// finishes.
					if (!found)
					{
						// new next direction
						
						// check corners side after
						bool next1r = false;
						bool next1d = false;
						bool next1l = false;
						bool next1u = false;
						
						// For a large creature, next1u, next1d, next1l and next1r mark a side cell
						// that has -99 in PureMask and whose sphere could be pushed onward:
						// straight, or around the corner tile it sits on.
						if (!Small)
						{
							if (Dir == 1 || Dir == 3)
							{
								if (Game.PureMask(FX, FY + 1) == -99)
								{
									if (Game.Field(FX, FY + 1) >= 0 || Game.Field(FX, FY + 1) == -2 || Game.Field(FX, FY + 1) == -3)
									{
										if (Game.Field(FX, FY + 1) >= 0 && (Game.Mask(FX, FY + 2) >= 0 || Game.Mask(FX, FY + 2) == -2 || Game.Mask(FX, FY + 2) == -3 || Game.Mask(FX, FY + 2) == -15) ||
										    (Game.Field(FX, FY + 1) == -2 && (Game.Mask(FX + 1, FY + 1) >= 0 || Game.Mask(FX + 1, FY + 1) == -4 || Game.Mask(FX + 1, FY + 1) == -3 || Game.Mask(FX + 1, FY + 1) == -15)) ||
										    (Game.Field(FX, FY + 1) == -3 && (Game.Mask(FX - 1, FY + 1) >= 0 || Game.Mask(FX - 1, FY + 1) == -1 || Game.Mask(FX - 1, FY + 1) == -2 || Game.Mask(FX - 1, FY + 1) == -15))
										   )
											next1u = true;
									}
								}
								if (Game.PureMask(FX, FY - 1) == -99)
								{
									if (Game.Field(FX, FY - 1) >= 0 || Game.Field(FX, FY - 1) == -1 || Game.Field(FX, FY - 1) == -4)
									{
										if (Game.Field(FX, FY - 1) >= 0 && (Game.Mask(FX, FY - 2) >= 0 || Game.Mask(FX, FY - 2) == -1 || Game.Mask(FX, FY - 2) == -4 || Game.Mask(FX, FY - 2) == -15) ||
										    (Game.Field(FX, FY - 1) == -1 && (Game.Mask(FX + 1, FY - 1) >= 0 || Game.Mask(FX + 1, FY - 1) == -4 || Game.Mask(FX + 1, FY - 1) == -3 || Game.Mask(FX + 1, FY - 1) == -15)) ||
										    (Game.Field(FX, FY - 1) == -4 && (Game.Mask(FX - 1, FY - 1) >= 0 || Game.Mask(FX - 1, FY - 1) == -1 || Game.Mask(FX - 1, FY - 1) == -2 || Game.Mask(FX - 1, FY - 1) == -15))
										   )
											next1d = true;
									}
								}
							} else if (Dir == 2 || Dir == 4)
							{
								if (Game.PureMask(FX - 1, FY) == -99)
								{
									if (Game.Field(FX - 1, FY) >= 0 || Game.Field(FX - 1, FY) == -1 || Game.Field(FX - 1, FY) == -2)
									{
										if (Game.Field(FX - 1, FY) >= 0 && (Game.Mask(FX - 2, FY) >= 0 || Game.Mask(FX - 2, FY) == -1 || Game.Mask(FX - 2, FY) == -2 || Game.Mask(FX - 2, FY) == -15) ||
										    (Game.Field(FX - 1, FY) == -1 && (Game.Mask(FX - 1, FY + 1) >= 0 || Game.Mask(FX - 1, FY + 1) == -2 || Game.Mask(FX - 1, FY + 1) == -3 || Game.Mask(FX - 1, FY + 1) == -15)) ||
										    (Game.Field(FX - 1, FY) == -2 && (Game.Mask(FX - 1, FY - 1) >= 0 || Game.Mask(FX - 1, FY - 1) == -1 || Game.Mask(FX - 1, FY - 1) == -4 || Game.Mask(FX - 1, FY - 1) == -15))
										   )
											next1l = true;
									}
								}
								if (Game.PureMask(FX + 1, FY) == -99)
								{
									if (Game.Field(FX + 1, FY) >= 0 || Game.Field(FX + 1, FY) == -3 || Game.Field(FX + 1, FY) == -4)
									{
										if (Game.Field(FX + 1, FY) >= 0 && (Game.Mask(FX + 2, FY) >= 0 || Game.Mask(FX + 2, FY) == -3 || Game.Mask(FX + 2, FY) == -4 || Game.Mask(FX + 2, FY) == -15) ||
										    (Game.Field(FX + 1, FY) == -4 && (Game.Mask(FX + 1, FY + 1) >= 0 || Game.Mask(FX + 1, FY + 1) == -2 || Game.Mask(FX + 1, FY + 1) == -3 || Game.Mask(FX + 1, FY + 1) == -15)) ||
										    (Game.Field(FX + 1, FY) == -3 && (Game.Mask(FX + 1, FY - 1) >= 0 || Game.Mask(FX + 1, FY - 1) == -1 || Game.Mask(FX + 1, FY - 1) == -4 || Game.Mask(FX + 1, FY - 1) == -15))
										   )
											next1r = true;
									}
								}
							}
							
							// When both sides qualify, Type 1 and Type 2 each keep the opposite
							// side for a given Dir, so the two types diverge at the same junction.
							if (Type == 1 && next1r && next1l)
							{
								if (Dir == 2)
								{
									next1l = false;
								} else
								{
									next1r = false;
								}
							} else if (Type == 2 && next1r && next1l)
							{
								if (Dir == 2)
								{
									next1r = false;
								} else
								{
									next1l = false;
								}
							} else if (Type == 1 && next1d && next1u)
							{
								if (Dir == 1)
								{
									next1d = false;
								} else
								{
									next1u = false;
								}
							} else if (Type == 2 && next1d && next1u)
							{
								if (Dir == 1)
								{
									next1u = false;
								} else
								{
									next1d = false;
								}
							}
						}
						
						// normal 90*
						if (Dir == 1 || Dir == 3)
						{
							// If both perpendicular sides are open, Type 1 and Type 2 turn to
							// opposite sides, and Type 3 turns toward the side with the
							// lower-or-equal PATH value. If only one side is open or has a
							// pushable sphere, that side wins; if neither, a fixed Type default
							// applies.
							if ((Game.Mask(FX, FY + 1) >= 0 || Game.Mask(FX, FY + 1) == -2 || Game.Mask(FX, FY + 1) == -3) && !noMoveUp &&
							    (Game.Mask(FX, FY - 1) >= 0 || Game.Mask(FX, FY - 1) == -4 || Game.Mask(FX, FY - 1) == -1) && !noMoveDown)
							{
								if (Type == 1) { // slightly get right turns
									if (Dir == 1)
									{
										Dir = 4;
									} else
									{
										Dir = 2;
									}
								} else if (Type == 2)
								{ // get farther away from right turns
									if (Dir == 1)
									{
										Dir = 2;
									} else
									{
										Dir = 4;
									}
								} else if (Type == 3) { // get quickest to target turns
									// Example: PATH above is 42 and below is 57, so 42 <= 57 and
									// the heading becomes up (4); unvisited cells hold 0 and win
									// over visited ones.
									if (PathVal(FX, FY + 1) <= PathVal(FX, FY - 1))
									{
										Dir = 4;
									} else
									{
										Dir = 2;
									}
								}
							} else if ((Game.Mask(FX, FY + 1) >= 0 || Game.Mask(FX, FY + 1) == -2 || Game.Mask(FX, FY + 1) == -3 || next1u) && !noMoveUp)
							{
								Dir = 4;
							} else if ((Game.Mask(FX, FY - 1) >= 0 || Game.Mask(FX, FY - 1) == -4 || Game.Mask(FX, FY - 1) == -1 || next1d) && !noMoveDown)
							{
								Dir = 2;
							} else if (Type == 1) { // slightly get right turns
								if (Dir == 1)
								{
									Dir = 4;
								} else
								{
									Dir = 2;
								}
							} else if (Type == 2) // get farther away from right turns
							{
								if (Dir == 1)
								{
									Dir = 2;
								} else
								{
									Dir = 4;
								}
							} else if (Type == 3) {
								if (Dir == 1)
								{
									Dir = 4;
								} else
								{
									Dir = 2;
								}
							}
						} else if (Dir == 2 || Dir == 4)
						{
							if ((Game.Mask(FX + 1, FY) >= 0 || Game.Mask(FX + 1, FY) == -4 || Game.Mask(FX + 1, FY) == -3) && !noMoveRight &&
							    (Game.Mask(FX - 1, FY) >= 0 || Game.Mask(FX - 1, FY) == -1 || Game.Mask(FX - 1, FY) == -2) && !noMoveLeft)
							{
								if (Type == 1) { // slightly get right turns
									if (Dir == 2)
									{
										Dir = 1;
									} else
									{
										Dir = 3;
									}
								} else if (Type == 2) // get farther away from right turns
								{
									if (Dir == 2)
									{
										Dir = 3;
									} else
									{
										Dir = 1;
									}
								} else if (Type == 3) { // get quickest to target turns
									if (PathVal(FX + 1, FY) <= PathVal(FX - 1, FY))
									{
										Dir = 1;
									} else
									{
										Dir = 3;
									}
								}
							} else if ((Game.Mask(FX + 1, FY) >= 0 || Game.Mask(FX + 1, FY) == -4 || Game.Mask(FX + 1, FY) == -3 || next1r) && !noMoveRight)
							{
								Dir = 1;
							} else if ((Game.Mask(FX - 1, FY) >= 0 || Game.Mask(FX - 1, FY) == -1 || Game.Mask(FX - 1, FY) == -2 || next1l) && !noMoveLeft)
							{
								Dir = 3;
							} else if (Type == 1) { // slightly get right turns
								if (Dir == 2)
								{
									Dir = 1;
								} else
								{
									Dir = 3;
								}
							} else if (Type == 2) // get farther away from right turns
							{
								if (Dir == 2)
								{
									Dir = 3;
								} else
								{
									Dir = 1;
								}
							} else if (Type == 3) {
								if (Dir == 2)
								{
									Dir = 1;
								} else
								{
									Dir = 3;
								}
							}
						}
						
						DistanceX = 0;
						DistanceY = 0;
						found = true;
					}
				}
			}
		}
		
		// no movement
		if (Move == 0 || touched > 0 || rotate > 0) {
			DistanceX = 0;
			DistanceY = 0;
		}
		
		// movement
		float nX = Speed * Time.deltaTime * DistanceX;
		float nY = Speed * Time.deltaTime * DistanceY;
		
		// slow down
		if (nX > moveTolerance)
			nX = moveTolerance;
		else if (nX < -moveTolerance)
			nX = -moveTolerance;
		
		if (nY > moveTolerance)
			nY = moveTolerance;
		else if (nY < -moveTolerance)
			nY = -moveTolerance;
		
		// move step
		if (Dir == 1 && RX < DX * 4f - 10f && RX + nX >= DX * 4f - 10f)
		{
			nX -= RX + nX - (DX * 4f - 10f);
		} else if (Dir == 3 && RX > DX * 4f - 10f && RX + nX <= DX * 4f - 10f)
		{
			nX += (DX * 4f - 10f) - (RX + nX);
		} else if (Dir == 4 && RY < DY * 4f - 14f && RY + nY >= DY * 4f - 14f)
		{
			nY -= RY + nY - (DY * 4f - 14f);
		} else if (Dir == 2 && RY > DY * 4f - 14f && RY + nY <= DY * 4f - 14f)
		{
			nY += (DY * 4f - 14f) - (RY + nY);
		}
		
		// attached sphere push
		if (attachedSphere != null)
		{
			// Gap between sphere and creature after this frame's step; if it exceeds 3 on the
			// moving axis, the sphere is not moved and the creature closes in at full step.
			float SphereDistanceX = attachedSphere.transform.position.x - transform.position.x - nX;
			float SphereDistanceY = attachedSphere.transform.position.y - transform.position.y - nY;
			
			if ((nX != 0 && Mathf.Abs(SphereDistanceX) > 3f || nY != 0 && Mathf.Abs(SphereDistanceY) > 3f))
			{
				// speed too fast
			} else
			{
				// While pushing, the creature moves at half step. The half step is at most 0.5
				// after the clamp, so the 2.7 test passes whenever there is movement, and the
				// sphere moves 1.2 times the creature's step.
				nX /= 2;
				nY /= 2;
				
				SphereDistanceX = nX;
				SphereDistanceY = nY;
				
				if (nX != 0 && Mathf.Abs(SphereDistanceX) < 2.7f || nY != 0 && Mathf.Abs(SphereDistanceY) < 2.7f)
				{
					SphereDistanceX *= 1.2f;
					SphereDistanceY *= 1.2f;
				}
				
				// For a deflected sphere, its step is turned onto the perpendicular axis once the
				// Sphere's center test passes. Example: Dir 1 with sphereDir 4 turns a rightward
				// 0.6 into an upward 0.6.
				if (Dir == 1 && sphereDir == 4 && attachedSphereScript.IsInXCenterOrBefore())
				{
					SphereDistanceY = SphereDistanceX;
					SphereDistanceX = 0;
				} else if (Dir == 1 && sphereDir == 2 && attachedSphereScript.IsInXCenterOrBefore())
				{
					SphereDistanceY = -SphereDistanceX;
					SphereDistanceX = 0;
				} else if (Dir == 3 && sphereDir == 4 && attachedSphereScript.IsInXCenterOrAfter())
				{
					SphereDistanceY = -SphereDistanceX;
					SphereDistanceX = 0;
				} else if (Dir == 3 && sphereDir == 2 && attachedSphereScript.IsInXCenterOrAfter())
				{
					SphereDistanceY = SphereDistanceX;
					SphereDistanceX = 0;
				} else if (Dir == 2 && sphereDir == 3 && attachedSphereScript.IsInYCenterOrAfter())
				{
					SphereDistanceX = SphereDistanceY;
					SphereDistanceY = 0;
				} else if (Dir == 2 && sphereDir == 1 && attachedSphereScript.IsInYCenterOrAfter())
				{
					SphereDistanceX = -SphereDistanceY;
					SphereDistanceY = 0;
				} else if (Dir == 4 && sphereDir == 3 && attachedSphereScript.IsInYCenterOrBefore())
				{
					SphereDistanceX = -SphereDistanceY;
					SphereDistanceY = 0;
				} else if (Dir == 4 && sphereDir == 1 && attachedSphereScript.IsInYCenterOrBefore())
				{
					SphereDistanceX = SphereDistanceY;
					SphereDistanceY = 0;
				}
				
				attachedSphere.transform.Translate(SphereDistanceX, SphereDistanceY, 0);
				attachedSphereScript.Move(SphereDistanceX, SphereDistanceY, true);
				pushingSphere = true;
				// pushingSphere stays true until DetachSphere clears it; the decay keeps the
				// pushing sound alive for 0.25 s after the last push.
				pushingSphereDecay = 0.25f;
			}
		}
		
		// audio
		if (Game.SETTING_Sound)
		{
			// Any motion or turning plays either the pushing or the running loop, never both;
			// running pitch is 1.05 when small and 0.95 when large.
			if (nX != 0 || nY != 0 || rotate != 0)
			{
				if (pushingSphere || pushingSphereDecay > 0)
				{
					if (!audioPushing.isPlaying)
						audioPushing.Play();
					if (audioRunning.isPlaying)
						audioRunning.Stop();
				} else
				{
					if (audioPushing.isPlaying)
						audioPushing.Stop();
					if (!audioRunning.isPlaying)
					{
						if (Small)
						{
							audioRunning.pitch = 1.05f;
						} else
						{
							audioRunning.pitch = 0.95f;
						}
						audioRunning.Play();
					}
				}
			} else
			{
				if (audioRunning.isPlaying)
					audioRunning.Stop();
				if (audioPushing.isPlaying && pushingSphereDecay <= 0)
					audioPushing.Stop();
			}
			
			pushingSphereDecay -= Time.deltaTime;
		}
		
		// zero out Z rotations
		transform.rotation = new Quaternion(0, 0, 0, 0);
		
		// ok, move me!
		transform.Translate(nX, nY, 0);
		
		// rotate logic
		if (Dir != LastDir)
		{
			if (Dir == 0)
			{
				Dir = LastDir;
			} else
			{
				rotate = 1f;
			}
			
			if (LastDir == 4)
			{
				angleOld = 0;
			} else if (LastDir == 1)
			{
				angleOld = 270;
			} else if (LastDir == 2)
			{
				angleOld = 180;
			} else if (LastDir == 3)
			{
				angleOld = 90;
			}
			
			if (Dir == 4)
			{
				angleNew = 0;
			} else if (Dir == 1)
			{
				angleNew = 270;
			} else if (Dir == 2)
			{
				angleNew = 180;
			} else if (Dir == 3)
			{
				angleNew = 90;
			}
		}
		LastDir = Dir;
		
		if (rotate > 0)
		{
			// Mid-turn the Z angle is interpolated by LerpAngle, which takes the shorter way
			// around; otherwise the fixed angle for Dir is applied.
			Vector3 e = transform.localEulerAngles;
			e.z = Mathf.LerpAngle(angleOld, angleNew, 1f - rotate);
			transform.localEulerAngles = e;
		} else if (Dir == 4)
		{
			transform.Rotate(0, 0, 0);
		} else if (Dir == 1)
		{
			transform.Rotate(0, 0, 270);
		} else if (Dir == 2)
		{
			transform.Rotate(0, 0, 180);
		} else if (Dir == 3)
		{
			transform.Rotate(0, 0, 90);
		}
		
		// skeleton animation
		if (nX == 0 && nY == 0 && rotate == 0 && !pushingSphere)
		{
			if (Type == 1) {
				animScript.SetAnimation(6, 0, 4, Speed);
			} else if (Type == 2) {
				animScript.SetAnimation(6, 4, 4, Speed);
			} else if (Type == 3) {
				animScript.SetAnimation(7, 0, 4, Speed);
			}
		} else
		{
			float speedMultiplier = 1;
			if (rotate != 0)
				speedMultiplier = 2;
			
			if (pushingSphere)
			{
				if (Type == 1) {
					animScript.SetAnimation(1, 0, 8, Speed * 2 * speedMultiplier);
				} else if (Type == 2) {
					animScript.SetAnimation(3, 0, 8, Speed * 2 * speedMultiplier);
				} else if (Type == 3) {
					animScript.SetAnimation(5, 0, 8, Speed * 2 * speedMultiplier);
				}
			} else
			{
				if (Type == 1) {
					animScript.SetAnimation(0, 0, 8, Speed * 4 * speedMultiplier);
				} else if (Type == 2) {
					animScript.SetAnimation(2, 0, 8, Speed * 4 * speedMultiplier);
				} else if (Type == 3) {
					animScript.SetAnimation(4, 0, 8, Speed * 4 * speedMultiplier);
				}
			}
		}
		
		// rotate decay
		if (rotate > 0)
		{
			// Half turns (180 degrees) decay at Speed / 6 and quarter turns at Speed / 3. At Speed
			// 50, a quarter turn takes about 0.06 s and a half turn about 0.12 s.
			if ((angleOld == 0 && angleNew == 180 || angleOld == 270 && angleNew == 90 || angleOld == 180 && angleNew == 0 || angleOld == 90 && angleNew == 270))
			{
				rotate -= Time.deltaTime * Speed / 6;
			} else
			{
				rotate -= Time.deltaTime * Speed / 3;
			}
			if (rotate < 0)
				rotate = 0;
		}
		
		// touch/click
		if (touched != 0)
		{
			// A start click sets 0.2, showing the first pose for about 0.1 s before the second; a
			// stop click sets 0.01, so it goes straight to the second.
			if (touched >= 0.1f)
			{
				if (Type == 1) {
					animScript.SetAnimation(7, 4, 1, 10);
				} else if (Type == 2) {
					animScript.SetAnimation(7, 5, 1, 10);
				} else
				if (Type == 3) {
					animScript.SetAnimation(7, 6, 1, 10);
				}
			} else
			{
				if (Type == 1) {
					animScript.SetAnimation(6, 0, 1, 10);
				} else if (Type == 2) {
					animScript.SetAnimation(6, 4, 1, 10);
				} else if (Type == 2) {
					animScript.SetAnimation(7, 0, 1, 10);
				}
			}
			touched -= Time.deltaTime;
			if (touched < 0)
				touched = 0;
		} else if (touchReset)
		{
			touchReset = false;
		}
		
		// set masks
		if (Finishing == 0)
		{
			Game.SetMask(FX, FY, -5);
			Game.SetMask(DX, DY, -5);
		}
		
		// start delay
		if (StartDelay > 0)
		{
			StartDelay -= Time.deltaTime;
			
			// One Zzz child is spawned while delayed and walking, offset toward the heading at
			// depth 49; it is destroyed when the delay runs out or on click.
			if (Zzz == null && Move == 2)
			{
				Vector3 position = transform.position;
				position.z = 49;
				
				if (Dir == 4)
				{
					position.y += 1.6f;
				} else if (Dir == 1)
				{
					position.x += 1.3f;
					position.y += 0.4f;
				} else if (Dir == 2)
				{
					position.y -= 1;
				} else if (Dir == 3)
				{
					position.x -= 1;
					position.y += 0.4f;
				}
				
				var obj = Instantiate(Game.prefabZzz, position, new Quaternion(0, 0, 0, 0));
				(obj as GameObject).transform.parent = transform;
				Zzz = obj as GameObject;
			}
			
			if (StartDelay < 0)
			{
				StartDelay = 0;
				Destroy(Zzz);
			}
		}
		
		// path populate
		if (Type == 3)
		{
			if (FX != PathX || FY != PathY)
			{
				if (FX >= 0 && FX < Game.BOARD_W && FY >= 0 && FY < Game.BOARD_H)
				{
					PathX = FX;
					PathY = FY;
					
					PathStep++;
					
					if (PathStep > 99)
					{
						for (int Y = 0; Y < Game.BOARD_H; Y++)
						{
							for (int X = 0; X < Game.BOARD_W; X++)
							{
								int path = PATH [X, Y];
								path -= 50;
								if (path < 0)
									path = 0;
								PATH [X, Y] = path;
								PathStep = 50;
							}
						}
					}
					
					PATH[PathX, PathY] = PathStep;
				}
			}
		}
	}
	
	/// <summary>
	/// Marks the cell next to the target cell in sphereDir with -10, the cell the attached sphere
	/// heads into; it does nothing without a sphere.
	/// </summary>
	public void MaskAttachedSphere()
	{
		if (attachedSphere != null)
		{
			if (sphereDir == 1)
			{
				Game.SetMask(DX + 1, DY, -10);
			} else if (sphereDir == 3)
			{
				Game.SetMask(DX - 1, DY, -10);
			} else if (sphereDir == 2)
			{
				Game.SetMask(DX, DY - 1, -10);
			} else if (sphereDir == 4)
			{
				Game.SetMask(DX, DY + 1, -10);
			}
		}
	}
	
	/// <summary>
	/// Counterpart of MaskAttachedSphere: writes 0 back into the same neighbor of the target cell.
	/// </summary>
	public void ResetMaskSphere()
	{
		if (attachedSphere != null)
		{
			if (sphereDir == 1)
			{
				Game.SetMask(DX + 1, DY, 0);
			} else if (sphereDir == 3)
			{
				Game.SetMask(DX - 1, DY, 0);
			} else if (sphereDir == 2)
			{
				Game.SetMask(DX, DY - 1, 0);
			} else if (sphereDir == 4)
			{
				Game.SetMask(DX, DY + 1, 0);
			}
		}
	}
	
	/// <summary>
	/// Off-board coordinates return -1000, which is lower than any stored value, so the Type 3
	/// lower-or-equal comparison prefers an off-board side.
	/// </summary>
	public int PathVal(int x, int y)
	{
		if (x < 0 || x >= Game.BOARD_W || y < 0 || y >= Game.BOARD_H)
		{
			return -1000;
		}

		return PATH[x, y];
	}
	
	void OnMouseDown()
	{
		if (Game.IgnoreMousedown())
			return;
		
		// lastTouched is recorded before the early-out checks, so OnMouseOver will not toggle this
		// same creature again during one drag.
		Game.lastTouched = gameObject;
		
		// Clicks are ignored for Type 3, during a click reaction or its reset frame, while
		// finishing, and while resizing.
		if (Type == 3 || touched != 0 || touchReset || Finishing > 0 || sizing > 0)
			return;
		
		// A stopped or still-delayed creature starts at once, restoring its last heading if Dir is
		// 0. Otherwise Move 1 requests a stop, which takes effect at the next cell center.
		if (Move != 2 || StartDelay > 0)
		{
			if (Dir == 0)
			{
				Dir = LastDir;
			}
			Move = 2;
			StartDelay = 0;
			Destroy(Zzz);
			touched = 0.2f;
			particleSystem.Play ();
			
			// audio
			if (Game.SETTING_Sound)
			{
				audioActivated.Play();
			}
			
			Game.TotalTouches++;
			Game.TotalScarabs++;
		} else
		{
			Move = 1;
			touched = 0.01f;
			particleSystem.Play ();
			
			// audio
			if (Game.SETTING_Sound)
			{
				audioDeactivated.Play();
			}
			
			Game.TotalTouches++;
			Game.TotalScarabs++;
		}
		touchReset = true;
	}
	
	void OnMouseOver ()
	{
		// Holding the button and dragging over another creature toggles it once, like a click.
		if (Input.GetMouseButton(0) && Game.lastTouched != gameObject)
		{
			OnMouseDown ();
		}
	}
	
	/// <summary>
	/// Clears the sphere link and push state, so a later centered update may attach a sphere again.
	/// </summary>
	public void DetachSphere()
	{
		attachedSphere = null;
		attachedSphereScript = null;
		pushingSphere = false;
	}
	
	void OnGUI()
	{
	}
	
	/// <summary>
	/// Pauses each playing source and flags it so AudioUnpause resumes only those; AudioUnpause
	/// then clears all flags.
	/// </summary>
	public void AudioPause()
	{
		if (audioRunning.isPlaying)
		{
			audioRunningPaused = true;
			audioRunning.Pause();
		}
		if (audioActivated.isPlaying)
		{
			audioActivatedPaused = true;
			audioActivated.Pause();
		}
		if (audioDeactivated.isPlaying)
		{
			audioDeactivatedPaused = true;
			audioDeactivated.Pause();
		}
		if (audioRunning.isPlaying)
		{
			audioRunningPaused = true;
			audioRunning.Pause();
		}
		if (audioEnlarging.isPlaying)
		{
			audioEnlargingPaused = true;
			audioEnlarging.Pause();
		}
		if (audioShrinking.isPlaying)
		{
			audioShrinkingPaused = true;
			audioShrinking.Pause();
		}
		if (audioPushing.isPlaying)
		{
			audioPushingPaused = true;
			audioPushing.Pause();
		}
	}
	
	public void AudioUnpause()
	{
		if (audioActivatedPaused)
		{
			audioActivated.Play();
		}
		if (audioDeactivatedPaused)
		{
			audioDeactivated.Play();
		}
		if (audioRunningPaused)
		{
			audioRunning.Play();
		}
		if (audioEnlargingPaused)
		{
			audioEnlarging.Play();
		}
		if (audioShrinkingPaused)
		{
			audioShrinking.Play();
		}
		if (audioPushingPaused)
		{
			audioPushing.Play();
		}
		
		audioActivatedPaused = false;
		audioDeactivatedPaused = false;
		audioRunningPaused = false;
		audioEnlargingPaused = false;
		audioShrinkingPaused = false;
		audioPushingPaused = false;
	}
}
