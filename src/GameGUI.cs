/*
 * Draws the game's whole immediate-mode interface over the 3D scene and, in the same pass,
 * advances animation timers and shows or hides the scene objects that belong to each screen. OnGUI
 * first handles a debug text box, then sets one GUI.matrix that maps a fixed virtual layout,
 * centred on the screen, to the real width. It then picks a screen branch from MODE, ModeSetting,
 * moding, PackTab and the form flags. All branches share a few GUISkin objects whose label colours
 * and alignments are changed in place, so each section sets the colours it needs and restores
 * defaults. Dialogs, forms, finish stars, queued achievements and the tutorial hand are handled
 * after the screen branch, so GUI drawn there lands on top.
 */
using UnityEngine;
using System;

public partial class Game : MonoBehaviour {
	
	/// <summary>
	/// Draws every piece of immediate-mode interface and also drives several timers and counters.
	/// OnGUI runs once per GUI event, not once per frame, so the timers below advance by dt, which is
	/// Time.deltaTime on the repaint call and 0 on the other calls of the frame.
	/// </summary>
	private void OnGUI () {
		// We don't want to have any GUI when paused
		if ( Time.timeScale == 0 )
			return;
		// Every timer in this method that adds dt therefore advances once per rendered frame.
		// Checks that run on every event, such as the KeyDown test and the falcon counter below,
		// still run on Layout and input events. The pause return above comes first, so with
		// timeScale at 0 even the debug toggle and the scene-object hiding further down are
		// skipped.
		float dt = Event.current.type == EventType.Repaint ? Time.deltaTime : 0f;

		// Showing debug levels
		// used to be 's', but now 'return' to not be handy or accidentally used
		if ( Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return && debugTime >= 0.3f ) {
			// Return acts only once debugTime has reached 0.3, and it then sets debugTime back to
			// 0. This method never raises debugTime, so the next toggle waits for whatever code
			// increases it.
			debugTime = 0;
			// Showing builds debugLevelString as the level text followed by the three levelStars
			// values, comma separated. On the editor tab of level select it instead takes the
			// stored string from column 2 of the selected editor pack. In any other mode the
			// return leaves OnGUI for this event with the box still hidden.
			if ( !debugLevelShown ) {
				if ( MODE == MODE_LEVEL_SELECT && PackTab == 3 )
					debugLevelString = SETTING_Editor_Packs[packSel-1,2];
				else if ( MODE == MODE_EDITOR || MODE == MODE_GAME )
					debugLevelString = SaveLevelToString() + ","+levelStars[0].ToString()+","+levelStars[1].ToString()+","+levelStars[2].ToString();
				else
					return;
				debugLevelShown = true;
			} else {
				// Hiding applies the edited text only in editor mode. In any other mode the edits
				// just stay in debugLevelString and are not loaded.
				debugLevelShown = false;
				if ( MODE == MODE_EDITOR ) {
					// The text is read back in the shape it was written in. Part 0 goes to
					// LoadLevelFromString and parts 1 to 3 become the three star thresholds. The
					// level text itself must therefore contain no comma, and at least three more
					// comma-separated numbers must follow it.
					string[] sparts = debugLevelString.Split ( ',' );
					debugResult = LoadLevelFromString ( sparts[0] );
					// Each part is parsed as a decimal number and cast to byte. For example
					// "12,18,25" after the level text gives thresholds 12, 18 and 25.
					levelStars[0] = (byte)Convert.ToInt32 ( sparts[1] );
					levelStars[1] = (byte)Convert.ToInt32 ( sparts[2] );
					levelStars[2] = (byte)Convert.ToInt32 ( sparts[3] );
				}
			}
		}
		if ( debugLevelShown ) {
			GUI.skin = skinText;
			// The text area covers the top half of the screen and accepts up to 10000 characters.
			// It is drawn before GUI.matrix is assigned below, so its rect is in the coordinates
			// in effect at that point rather than in the scaled layout. Every later element of
			// this event is drawn over it.
			debugLevelString = GUI.TextArea ( new Rect ( 5,5,Screen.width-10,Screen.height/2 ), debugLevelString, 10000 );
		}

		// Calculating screen scaling
		Vector3 scaleSC = new Vector3 ( Screen.width/ORIG_SCREEN_W, Screen.width/ORIG_SCREEN_W, 1.0f );
		// Both axes use the width ratio, so the layout keeps its proportions, and the translation
		// puts the origin at the screen centre. From here on rects are in virtual units around
		// that centre: a rect at x -500 with width 1000 is centred horizontally. When Screen.width
		// equals ORIG_SCREEN_W, one unit is one pixel. Vertical room therefore depends on the
		// screen's aspect ratio.
		Matrix4x4 gm = Matrix4x4.TRS ( new Vector3 (Screen.width/2, Screen.height/2, 0), Quaternion.identity, scaleSC );
		// The matrix stays in force for the rest of this call, so every rect below uses the
		// virtual layout.
		GUI.matrix = gm; // scale all GUI shown below

		// Board values display for debugging
		if ( debugDisplay ) {
			// Debug grid of the board: cells are 175 units apart, with the BOARD value in white
			// and the MASK value in black, 40 units down and right of it.
			GUI.skin = skinTextCentered;
			for ( int y=0; y<BOARD_H; y++ )
				for ( int x=0; x<BOARD_W; x++ ) {
					// The colour is changed on the shared skin object itself, which is one reason
					// the colours are reset for every screen further down.
					skinTextCentered.label.normal.textColor = new Color ( 1,1,1,1 );
					// Rows are flipped with BOARD_H-y-1 because GUI y grows downward, so board row
					// 0 is printed at the bottom. Row BOARD_H-1 lands at y -650, the top of the
					// grid.
					GUI.Label ( new Rect(x*175-500,((BOARD_H-y-1)*175)-650,100,50), BOARD[x,y].ToString() );
					skinTextCentered.label.normal.textColor = new Color ( 0,0,0,1 );
					GUI.Label ( new Rect(x*175-500+40,((BOARD_H-y-1)*175)-650+40,100,50), MASK[x,y].ToString() );
				}
		}
			
		// Check for new internet messages
		if ( MODE == MODE_MENU && moding < 1f && pausing == 0 ) {
			// The inbox object is shown only on the settled main menu, with no pause animation
			// running and at least one message. With STAT_LAST_MSG_NUM at 0 its current visibility
			// is left as it is.
			if ( STAT_LAST_MSG_NUM > 0 ) {
				Inbox.renderer.enabled = true;
				Inbox.collider.enabled = true;
				// Once the read counter has reached the latest message number the icon is dimmed
				// to 40% alpha; otherwise it is fully opaque.
				if ( STAT_LAST_MSG_READ >= STAT_LAST_MSG_NUM ) 
					Inbox.renderer.material.SetColor ( "_Color", new Color ( 1,1,1,0.4f ) );
				else
					Inbox.renderer.material.SetColor ( "_Color", new Color ( 1,1,1,1 ) );
			}
		} else {
			// Leaving the menu hides both the renderer and the collider, so the icon can no longer
			// be tapped. The enabled check avoids setting them again on every event.
			if ( Inbox.renderer.enabled ) {
				Inbox.renderer.enabled = false;
				Inbox.collider.enabled = false;
			}
		}
		

		// An open message takes over the whole GUI: the caption, text and web link line are drawn
		// and the method returns. Nothing after this block is drawn or updated while INBOX is set.
		// That includes the mode screens, stars, dialogs, falcon display, achievement queue and
		// tutorial hand.
		if ( INBOX ) {
			GUI.skin = skinCaptionCentered;
			skinCaptionCentered.label.normal.textColor = CaptionColor;
			GUI.Label ( new Rect ( -500,-430,1000,60 ), STAT_LAST_MSG_CAPTION );
			skinCaptionCentered.label.normal.textColor = new Color ( 1,1,1,1 );
			// The underscore line sits 5 units below the link text, so it reads as an underline.
			GUI.Label ( new Rect ( -500,535,1000,60 ), "_________________________________" );
			GUI.Label ( new Rect ( -500,530,1000,60 ), "Tap here to read more on web" );
			GUI.skin = skinCaption;
			skinCaption.label.normal.textColor = TextColor;
			GUI.Label ( new Rect ( -500,-330,1000,870 ), STAT_LAST_MSG_TEXT );
			// Everything clicable, so all done
			return;
		}
		

		// Showing colors
		GUI.skin = skinCaptionCentered;
		// The skins are shared objects whose colours persist between events, and several branches
		// below leave them tinted. Resetting them here, in this order, lets each centred skin copy
		// its plain counterpart. skinCaption, skinCaptionCentered and skinEditorCentered get the
		// caption colour; skinText and skinTextCentered get the text colour.
		skinCaption.label.normal.textColor = CaptionColor;
		skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
		skinEditorCentered.label.normal.textColor = skinCaptionCentered.label.normal.textColor;
		skinText.label.normal.textColor = TextColor;
		skinTextCentered.label.normal.textColor = skinText.label.normal.textColor;


		// SEARCHING FOR INTERNET LEVEL PACKS
		if ( MODE == MODE_PACK_SEARCH ) {
			// Editing search box
			skinHugeCentered.label.normal.textColor = CaptionColor;
			// The search screen switches two skins to left alignment and restores them to
			// UpperCenter at the end of this branch. An exit in between would leave other screens
			// left aligned.
			skinHugeCentered.label.alignment = TextAnchor.UpperLeft;
			skinEditorCentered.label.alignment = TextAnchor.UpperLeft;

			// Checking for results to show
			string ssstatus = string.Empty;
			// SearchStatus selects what is shown: 1 searching, 2 error, 3 no results. A value of 4
			// or more means SEARCH_RESULTS holds data and a page of rows is drawn. At 0 only the
			// search box appears.
			if ( SearchStatus == 1 ) ssstatus = "Searching, please wait...";
			else if ( SearchStatus == 2 ) ssstatus = "Error occured, please check\r\nyour internet connection!";
			else if ( SearchStatus == 3 ) ssstatus = "No results found, please\r\nchange your search options.";
			else if ( SearchStatus >= 4 ) {
				// ... and showing the 5 on current page ...
				for ( int i=0; i<5; i++ ) {
					// Pages are 1-based with five rows each, so page 2 covers result indices 5 to
					// 9. The loop stops at the first index not below SEARCH_TOTAL; with 7 results,
					// page 2 shows only indices 5 and 6.
					int sres = (searchPage-1) * 5 + i;
					if ( sres+1 > SEARCH_TOTAL )
						break;
					// A value of "1" in column 7 greys the whole row. Any other value uses the
					// normal caption and text colours.
					bool downloaded = (SEARCH_RESULTS[sres,7]=="1");
					if ( downloaded ) {
						skinHugeCentered.label.normal.textColor = new Color ( 0.46875f,0.46875f,0.46875f,1 );
						skinEditorCentered.label.normal.textColor = skinHugeCentered.label.normal.textColor;
						skinText.label.normal.textColor = new Color ( 0.3125f,0.3125f,0.3125f,1 );
					} else {
						skinHugeCentered.label.normal.textColor = CaptionColor;
						skinEditorCentered.label.normal.textColor = skinCaptionCentered.label.normal.textColor;
						skinText.label.normal.textColor = TextColor;
					}
					GUI.skin = skinEditorCentered;
					// Columns 0 and 1 are joined with a dash at the left, column 2 is the large
					// title, and columns 4, 6 and 5 form the small line beneath it.
					GUI.Label ( new Rect(-500,-410+i*180,250,80), SEARCH_RESULTS[sres,0]+"-"+SEARCH_RESULTS[sres,1] );
					GUI.skin = skinHugeCentered;
					GUI.Label ( new Rect(-280,-420+i*180,600,80), SEARCH_RESULTS[sres,2] );
					GUI.skin = skinText;
					// Substring needs at least 10 characters in column 4 and at least 3 in column
					// 6; only those leading characters are shown.
					GUI.Label ( new Rect(-500,-340+i*180,350,60), (SEARCH_RESULTS[sres,4].Substring(0,10)).ToString() );
					GUI.Label ( new Rect(-110,-340+i*180,200,60), SEARCH_RESULTS[sres,6].Substring(0,3) );
					GUI.Label ( new Rect(100,-340+i*180,200,60), SEARCH_RESULTS[sres,5] );
					// The two icons come from fixed cells of the TexCommunity atlas and sit
					// between the fields of the second line.
					GUI.DrawTextureWithTexCoords ( new Rect ( -180, -367+i*180, 75, 75 ), TexCommunity, new Rect ( 0.75f,0.25f,0.0625f,0.125f ), true );
					GUI.DrawTextureWithTexCoords ( new Rect ( 36, -358+i*180, 60, 60 ), TexCommunity, new Rect ( 0.75f,0.375f,0.0625f,0.125f ), true );
				}
				// ... and drawing pages
				GUI.skin = skinCaptionCentered;
				// The page label reads current / total, for example "2 / 4".
				string sspages = searchPage.ToString() + " / " + searchPages.ToString();
				// This shadow pattern is used throughout. The same text is drawn three times in
				// black at 20% alpha, offset 3, 2 and 1 units down and right, then once at the
				// true position in the real colour.
				skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
				for ( int i=3; i>0; i-- )
					GUI.Label ( new Rect(-200+i,580+i,400,80), sspages );
				// The final pass copies skinCaption's colour, which at this point is still the
				// reset caption colour.
				skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
				GUI.Label ( new Rect(-200,580,400,80), sspages );
			}
			// The status text, if there is one, is drawn in the middle of the screen after the
			// rows.
			if ( ssstatus != string.Empty ) {
				GUI.skin = skinCaptionCentered;
				GUI.Label ( new Rect(-500,-26,1000,120), ssstatus );
			}
			
			// Search box
			GUI.skin = skinHugeCentered;
			// SearchString gets the same three-layer shadow and is left aligned from x -315,
			// because the skin alignment was switched above.
			skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
			for ( int i=3; i>0; i-- )
				GUI.Label ( new Rect(-315+i,-565+i,400,80), SearchString );
			skinHugeCentered.label.normal.textColor = skinCaption.label.normal.textColor;
			GUI.Label ( new Rect(-315,-565,400,80), SearchString );
			// After the search box the huge skin keeps this fixed colour, and both skins go back
			// to UpperCenter, the state other screens expect.
			skinHugeCentered.label.normal.textColor = new Color ( 0.90234375f,0.859375f,0.55078125f,1 );
			skinHugeCentered.label.alignment = TextAnchor.UpperCenter;
			skinEditorCentered.label.alignment = TextAnchor.UpperCenter;
		}
		

		// ACHIEVEMENTS SCREEN
		else if ( MODE == MODE_ACHIEVS ) {
			// Content is drawn only while moding is 0. With ModeSetting 3 and a non-zero moding
			// the branch is entered but nothing inside is drawn.
			if ( moding == 0 || ModeSetting == 3 ) {
				if ( moding == 0 ) {
					// Three sub-screens share this branch: statistics when MODE_ACHIEVS_Stats is
					// set, the top ten chart when MODE_ACHIEVS_Topchart is set, and otherwise a
					// page of achievements. The hand icon and the animated total counter below are
					// drawn for all three.
					if ( MODE_ACHIEVS_Stats ) {
						GUI.skin = skinCaption;
						skinCaption.label.normal.textColor = new Color ( 1,1,1,1 );
						// MARK: STATISTICS
						GUI.Label ( new Rect(-480,-410,960,60), "Game Statistics" );
						GUI.Label ( new Rect(-480,-375,960,60), "--------------------------------------------------------------------" );
						// Titles are drawn in grey in a left column. Values follow in white, right
						// aligned in a column starting at x 225.
						skinCaption.label.normal.textColor = new Color ( 0.625f,0.625f,0.625f,1 );
						GUI.Label ( new Rect(-480,-300,700,60), "Time Played" );
						GUI.Label ( new Rect(-480,-240,700,60), "Levels Played" );
						GUI.Label ( new Rect(-480,-180,700,60), "Falcons Received" );
						GUI.Label ( new Rect(-480,-120,700,60), "Achievements Gained" );
						GUI.Label ( new Rect(-480,-60,700,60), "Scarabs Touched" );
						GUI.Label ( new Rect(-480,0,700,60), "Scarabs Saved" );
						GUI.Label ( new Rect(-480,60,700,60), "Gates Opened/Closed" );
						GUI.Label ( new Rect(-480,120,700,60), "Turns Rotated" );
						GUI.Label ( new Rect(-480,180,700,60), "Ruins Destroyed" );
						GUI.Label ( new Rect(-480,240,800,60), "Stone Balls Put In Holes" );
						GUI.Label ( new Rect(-480,300,700,60), "Level Restarts" );
						GUI.Label ( new Rect(-480,360,700,60), "Level Pauses" );
						skinCaption.label.normal.textColor = new Color ( 1,1,1,1 );
						// Right alignment lines the numbers up at the right edge of their rects.
						// Minutes are split into hours and minutes, so with integer minutes 125
						// shows as "2:05".
						skinCaption.label.alignment = TextAnchor.UpperRight;
						// Showing also statistics :-)
						GUI.Label ( new Rect(225,-300,250,60), String.Format("{0:0}:{1:00}",STAT_TOTAL_Minutes/60,STAT_TOTAL_Minutes%60) );
						GUI.Label ( new Rect(225,-240,250,60), String.Format("{0}",CALCULATED_Levels_Finished) );
						GUI.Label ( new Rect(225,-180,250,60), String.Format("{0}",CALCULATED_TOTAL_FALCONS) );
						GUI.Label ( new Rect(225,-120,250,60), String.Format("{0}",CALCULATED_TOTAL_ACHIEVS_COUNT) );
						GUI.Label ( new Rect(225,-60,250,60), String.Format("{0}",STAT_TOTAL_Bugs_Touched) );
						GUI.Label ( new Rect(225,0,250,60), String.Format("{0}",STAT_TOTAL_Bugs_Saved) );
						GUI.Label ( new Rect(225,60,250,60), String.Format("{0}",STAT_TOTAL_Gates_Touched) );
						GUI.Label ( new Rect(225,120,250,60), String.Format("{0}",STAT_TOTAL_Turns_Touched) );
						GUI.Label ( new Rect(225,180,250,60), String.Format("{0}",STAT_TOTAL_Ruins_Destroyed) );
						GUI.Label ( new Rect(225,240,250,60), String.Format("{0}",STAT_TOTAL_Spheres_Holed) );
						GUI.Label ( new Rect(225,300,250,60), String.Format("{0}",STAT_TOTAL_Restarts) );
						GUI.Label ( new Rect(225,360,250,60), String.Format("{0}",STAT_TOTAL_Pauses) );
						// Alignment and caption colours are put back, so later uses of skinCaption
						// in this event start from the usual state.
						skinCaption.label.alignment = TextAnchor.UpperLeft;
						skinCaption.label.normal.textColor = CaptionColor;
						skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
					} else if ( MODE_ACHIEVS_Topchart ) {
						// TOPCHARTING is cleared as soon as it is seen, so the chart request is
						// weighed only once each time the flag is set. WWWTopchart starts only
						// when TMP_LAST_SCORE_CHECK_TIME has reached 10 or the stored value
						// differs from the current achievement total. Otherwise the last chart in
						// STAT_LAST_TOPCHART is shown as it is.
						if ( TOPCHARTING )
						{
							TOPCHARTING = false;
							if ( TMP_LAST_SCORE_CHECK_TIME >= 10 || TMP_LAST_SCORE_CHECK_VALUE != CALCULATED_TOTAL_ACHIEVS )
								StartCoroutine ( WWWTopchart() );
						}
						// MARK: TOPCHART
						GUI.skin = skinCaptionCentered;
						skinCaptionCentered.label.normal.textColor = new Color ( 0.9921875f,0.8671875f,0.3984375f,1 );
						GUI.Label ( new Rect(-480,-410,960,60), "TOP TEN CHART" );
						GUI.Label ( new Rect(-480,-375,960,60), "--------------------------------------------------------------------" );
						// The centred skin is switched to right alignment for the three columns
						// and restored to UpperCenter after the loop.
						skinCaptionCentered.label.alignment = TextAnchor.UpperRight;
						// Each rank gets one fixed colour, set on skinCaption for its number and
						// then copied to the centred skin for that row's columns.
						for ( int i=0; i<10; i++ ) {
							// Drawing numbers 1-10
							GUI.skin = skinCaption;
							if ( i == 0 )
								skinCaption.label.normal.textColor = new Color ( 0.890625f,0.71875f,0.39453125f,1 );
							if ( i == 1 )
								skinCaption.label.normal.textColor = new Color ( 0.8828125f,0.69921875f,0.3515625f,1 );
							if ( i == 2 )
								skinCaption.label.normal.textColor = new Color ( 0.87109375f,0.66796875f,0.2890625f,1 );
							if ( i == 3 )
								skinCaption.label.normal.textColor = new Color ( 0.85546875f,0.625f,0.19921875f,1 );
							if ( i == 4 )
								skinCaption.label.normal.textColor = new Color ( 0.8359375f,0.59375f,0.14453125f,1 );
							if ( i == 5 )
								skinCaption.label.normal.textColor = new Color ( 0.80078125f,0.5703125f,0.13671875f,1 );
							if ( i == 6 )
								skinCaption.label.normal.textColor = new Color ( 0.75f,0.53515625f,0.12890625f,1 );
							if ( i == 7 )
								skinCaption.label.normal.textColor = new Color ( 0.71875f,0.51171875f,0.12109375f,1 );
							if ( i == 8 )
								skinCaption.label.normal.textColor = new Color ( 0.6796875f,0.48046875f,0.1171875f,1 );
							if ( i == 9 )
								skinCaption.label.normal.textColor = new Color ( 0.65625f,0.46875f,0.1171875f,1 );
							GUI.Label ( new Rect(-480,-240+i*70,150,60), (i+1).ToString()+"." );
							// Drawing Name - Achievements count - Level count
							GUI.skin = skinCaptionCentered;
							skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
							// STAT_LAST_TOPCHART is flat, with three strings per rank: entries
							// i*3, i*3+1 and i*3+2 fill the three columns. Rank 4 (i 3) reads
							// entries 9, 10 and 11, so the array must hold at least 30 entries.
							GUI.Label ( new Rect(-350,-240+i*70,230,60), STAT_LAST_TOPCHART[i*3] );
							GUI.Label ( new Rect(-50,-240+i*70,230,60), STAT_LAST_TOPCHART[i*3+1] );
							GUI.Label ( new Rect(250,-240+i*70,230,60), STAT_LAST_TOPCHART[i*3+2] );
						}
						// Drawing titles
						GUI.DrawTextureWithTexCoords ( new Rect(-210,-345,96,96), TexCommunity, new Rect ( 0,0,0.0625f,0.125f ), true );
						// The column headings are icons from the first three cells of the
						// TexCommunity atlas, placed above the three columns.
						GUI.DrawTextureWithTexCoords ( new Rect(100,-345,96,96), TexCommunity, new Rect ( 0.0625f,0,0.0625f,0.125f ), true );
						GUI.DrawTextureWithTexCoords ( new Rect(390,-345,96,96), TexCommunity, new Rect ( 0.125f,0,0.0625f,0.125f ), true );
						skinCaptionCentered.label.alignment = TextAnchor.UpperCenter;
						skinCaptionCentered.label.normal.textColor = CaptionColor;
						skinCaption.label.normal.textColor = skinCaptionCentered.label.normal.textColor;
					} else {
						for ( int i=0; i<5; i++ ) {
							// Achievements are paged five at a time with a 1-based achievPage, so
							// page 3 shows indices 10 to 14. A value of "1" at index j of
							// SETTING_Achievements selects the normal colours and the first
							// checkbox cell. Anything else selects greyed colours and the second
							// cell.
							int j = (achievPage-1)*5 + i;
							bool canBeUnlocked = (GetSettingValue ( SETTING_Achievements, j ) == "1");
							// First, caption
							GUI.skin = skinCaption;
							if ( !canBeUnlocked )
								skinCaption.label.normal.textColor = new Color ( 0.7421875f,0.7421875f,0.7421875f,1 );
							else
								skinCaption.label.normal.textColor = CaptionColor;
							// DATA_Achievements holds two strings per achievement: the caption at
							// j*2 and the description at j*2+1. Index 7 uses entries 14 and 15.
							GUI.Label ( new Rect(-480,-390+i*170,800,90), DATA_Achievements[j*2] );
							// Then text, also available or not
							GUI.skin = skinText;
							if ( !canBeUnlocked )
								skinText.label.normal.textColor = new Color ( 0.53515625f,0.53515625f,0.53515625f,1 );
							else
								skinText.label.normal.textColor = TextColor;
							GUI.Label ( new Rect(-480,-330+i*170,800,60), DATA_Achievements[j*2+1] );
							// Showing checkbox
							if ( canBeUnlocked )
								GUI.DrawTextureWithTexCoords ( new Rect(330,-420+i*170,170,170), TexCheck, new Rect ( 0.875f,0.125f,0.125f,0.125f ), true );
							else
								GUI.DrawTextureWithTexCoords ( new Rect(330,-420+i*170,170,170), TexCheck, new Rect ( 0.875f,0.25f,0.125f,0.125f ), true );
							// and level display when needed
							float adjustX = 0;
							// For indices 2, 7, 12, 17 and 22 a small TexLevels cell is drawn
							// inside the description line, at x adjustX+10; other indices draw
							// none. Index 22 sits further right than the rest.
							if ( j == 2 )
								adjustX = 4;
							else if ( j == 7 )
								adjustX = 4;
							else if ( j == 12 )
								adjustX = 4;
							else if ( j == 17 )
								adjustX = 4;
							else if ( j == 22 )
								adjustX = 30;
							if ( adjustX != 0 ) {
								// The cell depends on the same setting value as the checkbox and
								// picks between two vertically adjacent atlas cells.
								if ( canBeUnlocked )
									GUI.DrawTextureWithTexCoords ( new Rect(adjustX+10,-334+i*170,40,80), TexLevels, new Rect ( 0.25f,0.0625f,0.03125f,0.0625f ), true );
								else
									GUI.DrawTextureWithTexCoords ( new Rect(adjustX+10,-334+i*170,40,80), TexLevels, new Rect ( 0.25f,0,0.03125f,0.0625f ), true );
							}
							// And scores - in two levels
							string ascore = DATA_Achievement_Points[j].ToString();
							// The point value from DATA_Achievement_Points is drawn over the
							// checkbox with the three-layer shadow, then in a fixed dark colour.
							GUI.skin = skinTextCentered;
							skinTextCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
							for ( int k=3; k>0; k-- )
								GUI.Label ( new Rect(330+k,-380+k+i*170,164,80), ascore );
							skinTextCentered.label.normal.textColor = new Color ( 0.1484375f,0.03515625f,0,1f );
							GUI.Label ( new Rect(330,-380+i*170,164,80), ascore );
						}
						// All four skins get their reset colours back after the list, since each
						// row left them in its own state.
						skinCaption.label.normal.textColor = CaptionColor;
						skinText.label.normal.textColor = TextColor;
						skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
						skinTextCentered.label.normal.textColor = skinText.label.normal.textColor;
						// Drawing page
						GUI.skin = skinCaptionCentered;
						string spages = achievPage.ToString() + " / " + achievPages.ToString();
						skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
						for ( int i=3; i>0; i-- )
							GUI.Label ( new Rect(-200+i,580+i,400,80), spages );
						skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
						GUI.Label ( new Rect(-200,580,400,80), spages );
					}
					// Showing hand
					GUI.DrawTextureWithTexCoords ( new Rect(-100,-770,200,200), TexHand, new Rect ( 0.125f,0,0.125f,0.125f ), true );
					// Count achievements
					acTime += dt;
					// acTime and acSound grow with dt on every repaint while this screen shows.
					// acTime paces the counter, and acSound limits the tick sound, which can start
					// only when more than 0.1 s have passed since it last started.
					acSound += dt;
					bool soundNeeded = (SETTING_Sound && acSound > 0.1f);
					// Animates acCount toward CALCULATED_TOTAL_ACHIEVS, one step each time acTime
					// covers the step time tim. Several steps can run in one event, so a large gap
					// catches up within a frame. The loop stops as soon as the time left is less
					// than one step. Steps only ever increase acCount.
					while ( CALCULATED_TOTAL_ACHIEVS != acCount )
					{
						// Calculating "counting time" so that more achievements are done faster
						int diff = CALCULATED_TOTAL_ACHIEVS - acCount;
						// The step time grows as the remaining gap shrinks. At 240 or more it is
						// 0.001 s, at 100 it is 0.02 s, at 5 it is 0.1 s, and the final step takes
						// 0.3 s. For example, with diff 100 and acTime 0.05, two steps run,
						// leaving acTime at 0.01 and diff at 98.
						float tim = 0.001f;
						if ( diff < 240 ) tim = 0.01f;
						if ( diff < 120 ) tim = 0.02f;
						if ( diff < 60 ) tim = 0.04f;
						if ( diff < 30 ) tim = 0.05f;
						if ( diff < 15 ) tim = 0.06f;
						if ( diff < 10 ) tim = 0.07f;
						if ( diff < 8 ) tim = 0.08f;
						if ( diff < 6 ) tim = 0.1f;
						if ( diff < 4 ) tim = 0.2f;
						if ( diff < 2 ) tim = 0.3f; // last one is slow :-)
						if ( acTime >= tim )
						{
							acTime -= tim;
							acCount++;
							diff--;
							// At most one tick plays per event, because soundNeeded is cleared
							// after the first step. The clip is stopped and restarted, so a new
							// tick is heard even if the previous one is still playing.
							if ( soundNeeded ) {
								soundNeeded = false;
								if ( audioCink.isPlaying ) audioCink.Stop();
								audioCink.Play();
								acSound = 0;
							}
						}
						if ( diff <= 0 || acTime < tim )
							break;
					}
					// And displaying it as bonus ;-)
					string sachs = acCount.ToString();
					// The running count is drawn over the hand icon near the top of the screen,
					// with the usual shadow.
					GUI.skin = skinCaptionCentered;
					skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
					for ( int i=3; i>0; i-- )
						GUI.Label ( new Rect(-100+i,-670+i,200,100), sachs );
					skinCaptionCentered.label.normal.textColor = new Color ( 0.1484375f,0.03515625f,0,1f );
					GUI.Label ( new Rect(-100,-670,200,100), sachs );
				}
			}
		}
		

		
		else
		{

			// PACKS
			if ( MODE == MODE_PACK_SELECT && (moding == 0 || ModeSetting == 7 || ModeSetting >= 90) )
			{
					// Counting falcons from packs for display
					falconTime += dt;
					// Falcons count up only after falconTime passes 1 s; each step then subtracts
					// 0.1 s, giving about one falcon per 0.1 s of accumulated time. This test runs
					// on every GUI event, not only on repaint. Once falconCount has caught up,
					// falconCountORIG records it and, on the original-packs tab, Packsubs is set.
					if ( falconTime > 1f ) {
						if ( CALCULATED_TOTAL_FALCONS > falconCount ) {
							falconTime -= 0.1f;
							falconCount++;
							// The tick plays on the original-packs tab only when sound is on and
							// no tick is already playing, so fast counting does not restart it.
							if ( SETTING_Sound && !audioCink.isPlaying && PackTab == 1 ) audioCink.Play();
						} else {
							falconCountORIG = falconCount;
							if ( PackTab == 1 )
								Packsubs = true;
						}
					}
					
					// and display them
					for ( int i=0; i<5; i++ ) {
						// Slots are numbered from 1: page p shows pack indices 5p-4 to 5p, so page
						// 2 covers packs 6 to 10. Each tab keeps its own page, and arrays are
						// indexed with packIndex-1.
						int packIndex = packOrigPage*5 + i - 4;
						if ( PackTab == 2 ) packIndex = packCommunityPage*5 + i - 4;
						else if ( PackTab == 3 ) packIndex = packEditorPage*5 + i - 4;
					
						// Letters offsets
						if ( (PackTab == 1 && packIndex <= packOrigTotal) || (PackTab == 2 && packIndex <= packCommunityTotal) || (PackTab == 3 && packIndex <= packEditorTotal) )
						{
							// Draw caption and subcaption
							string scc = string.Empty;
							GUI.skin = skinCaptionCentered;
							// Slots past the tab's total are skipped entirely. For a shown slot,
							// scc collects the caption, and yCCadjust moves it down 6 units
							// whenever skinEditorCentered is used.
							float yCCadjust = 0;
							if ( PackTab == 2 ) {
								// In case of all those levels unavailable for unregistered users
								if ( !INAPP_COMMUNITY ) {
									// On the community tab without INAPP_COMMUNITY, the same
									// feature text is drawn at one fixed rect for every visible
									// slot, with a seven-layer shadow. The slot's caption becomes
									// the unlock prompt.
									string stex = "- Download new level packs\r\n   from Jalteto and others\r\n\r\n- Publish your own level packs\r\n   for community and friends\r\n\r\n- Display online TOP 10\r\n   achievements chart\r\n\r\n- Gain special achievement\r\n   'Ancient Community' :-)\r\n";
									GUI.skin = skinCaption;
									skinCaption.label.normal.textColor = new Color ( 0,0,0,0.2f );
									for ( int k=7; k>0; k-- )
										GUI.Label ( new Rect(-430+k,-185+k,880,800), stex );
									// Showing caption of unlocking button
									skinCaption.label.normal.textColor = CaptionColor;
									GUI.Label ( new Rect(-430,-185,880,800), stex );
									GUI.skin = skinCaptionCentered;
									scc = "Gain Access!";
								} else {
									// Display new slot for registered users
									if ( SETTING_Community_Packs_Count == 5 && packIndex == 6 ) {
										// With exactly five community packs, the sixth slot offers
										// more slots instead of showing a pack.
										GUI.skin = skinCaptionCentered;
										scc = "Want more slots?";
									} else {
										// Display name of pack or 
										scc = SETTING_Community_Packs[packIndex-1,0].Trim();
										// Names are trimmed first, and an empty result shows as a
										// free slot.
										if ( scc == string.Empty )
											scc = "Available slot";
										// Hide level pack while some achievement animations are running
										if ( achievCount > 0 ) {
											// While the head of the achievement queue is 66 or 67,
											// or between 70 and 74, the community caption is
											// blanked.
											if ( displayAchieves[0] >= 66 && displayAchieves[0] <= 67 || displayAchieves[0] >= 70 && displayAchieves[0] <= 74 )
												scc = string.Empty;
										}
										GUI.skin = skinEditorCentered;
										yCCadjust = 6;
									}
								}
							} else if ( PackTab == 3 ) {
								// 'create new pack' caption for empty level pack
								if ( packIndex > SETTING_Editor_Packs_Count ) {
									// Editor slots beyond the stored pack count offer to create a
									// new pack. Existing ones show the name from column 0 in the
									// editor skin.
									scc = "Create new pack";
								} else {
									GUI.skin = skinEditorCentered;
									yCCadjust = 6;
									scc = SETTING_Editor_Packs[packIndex-1,0];
								}
							} else if ( PackTab == 1 ) {
								// Original packs take their caption from DATA_ORIG_Packs at
								// packIndex-1.
								scc = DATA_ORIG_Packs[packIndex-1];
							}
							// Hide level pack while some achievement animations are running
							if ( achievCount > 0 && displayAchieves[0] >= 66 && displayAchieves[0] <= 79 )
								scc = string.Empty;
							// Draw caption
							float ccSel = 0;
							// Just above, any queue head from 66 to 79 blanks the caption on every
							// tab. Here, when ModeSetting is 7, the selected slot is pushed 2
							// units down and right. For example, packSel 7 gives (7-1)%5 = 1, so
							// slot i 1 moves.
							if ( ModeSetting == 7 && (packSel-1)%5 == i )
								ccSel = 2;
							// Community and editor tabs draw the caption here, with one dark
							// shadow 2 units down and right. The original tab draws its caption
							// further down, after unlock checks that can change its colour.
							if ( PackTab > 1 ) {
								// show shadow
								skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.9f );
								skinEditorCentered.label.normal.textColor = skinCaptionCentered.label.normal.textColor;
								GUI.Label ( new Rect(-278+ccSel,-370+i*175+2+ccSel+yCCadjust,560,60), scc );
								// and show caption
								skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
								skinEditorCentered.label.normal.textColor = skinCaptionCentered.label.normal.textColor;
								GUI.Label ( new Rect(-280+ccSel,-370+i*175+ccSel+yCCadjust,560,60), scc );
								// The subcaption in case of community level packs only
								if ( PackTab == 3 ) {
									// A slot's subcaption appears only while its PackNsub object
									// is visible and has risen at least 1.5 units above the
									// matching PackN object; the five slots are spelled out one by
									// one. packTimes[i] then grows with dt and, clamped to 1,
									// serves as the alpha, so the text fades in over one second.
									// This method never resets packTimes.
									if ( i == 0 && Pack1sub.renderer.enabled && Pack1sub.transform.position.y >= Pack1.transform.position.y+1.5f || i == 1 && Pack2sub.renderer.enabled && Pack2sub.transform.position.y >= Pack2.transform.position.y+1.5f || i == 2 && Pack3sub.renderer.enabled && Pack3sub.transform.position.y >= Pack3.transform.position.y+1.5f || i == 3 && Pack4sub.renderer.enabled && Pack4sub.transform.position.y >= Pack4.transform.position.y+1.5f || i == 4 && Pack5sub.renderer.enabled && Pack5sub.transform.position.y >= Pack5.transform.position.y+1.5f ) {
										packTimes[i] += dt;
										float ptm = packTimes[i];
										if ( ptm > 1f ) 
											ptm = 1f;
										GUI.skin = skinTextCentered;
										// Only existing editor packs get a subcaption. If column 1
										// is not "0", "online" is shown plus an identifier built
										// from SETTING_PUBLISH_ID and that column. Otherwise
										// column 3 is read as ten level values and those equal to
										// "6" are counted.
										if ( packIndex-1 < SETTING_Editor_Packs_Count ) {
											if ( SETTING_Editor_Packs[packIndex-1,1] != "0" ) {
												// Last published pack
												scc = "online";
												skinTextCentered.label.normal.textColor = new Color ( 0,0,0,0.9f*ptm );
												GUI.Label ( new Rect(-98,-435+i*175+2,200,50), scc );
												skinTextCentered.label.normal.textColor = new Color ( 0.078125f,0.78125f,0.078125f,1f*ptm );
												GUI.Label ( new Rect(-100,-435+i*175,200,50), scc );
												// Replacing it with ID in case it's clicked upon
												scc = SETTING_PUBLISH_ID.ToString() + "-" + SETTING_Editor_Packs[packIndex-1,1];
												skinTextCentered.label.normal.textColor = new Color ( 0,0,0,0.9f*ptm );
												GUI.Label ( new Rect(-488,-360+i*175+2,200,50), scc );
												skinTextCentered.label.normal.textColor = new Color ( 0.078125f,0.78125f,0.078125f,1f*ptm );
												GUI.Label ( new Rect(-490,-360+i*175,200,50), scc );
											} else {
												int tpc = 0;
												for ( int ta=0; ta<10; ta++ ) 
													if ( GetSettingValue ( SETTING_Editor_Packs[packIndex-1,3], ta ) == "6" )
														tpc++;
												// For example, four levels with value "6" give "4 /
												// 10".
												scc = tpc.ToString() + " / 10";
												skinTextCentered.label.normal.textColor = new Color ( 0,0,0,0.9f*ptm );
												GUI.Label ( new Rect(-98,-435+i*175+2,200,50), scc );
												// The alpha is applied by building a new colour from
												// skinText's r, g and b, so the shared skinText
												// colour is left as it is.
												skinTextCentered.label.normal.textColor = new Color ( skinText.label.normal.textColor.r,skinText.label.normal.textColor.g,skinText.label.normal.textColor.b,1f*ptm );
												GUI.Label ( new Rect(-100,-435+i*175,200,50), scc );
											}
										}
									}
								// Just falcons count
								} else if ( PackTab == 2 ) {
									if ( i == 0 && Pack1sub.renderer.enabled && Pack1sub.transform.position.y >= Pack1.transform.position.y+1.5f || i == 1 && Pack2sub.renderer.enabled && Pack2sub.transform.position.y >= Pack2.transform.position.y+1.5f || i == 2 && Pack3sub.renderer.enabled && Pack3sub.transform.position.y >= Pack3.transform.position.y+1.5f || i == 3 && Pack4sub.renderer.enabled && Pack4sub.transform.position.y >= Pack4.transform.position.y+1.5f || i == 4 && Pack5sub.renderer.enabled && Pack5sub.transform.position.y >= Pack5.transform.position.y+1.5f ) {
										packTimes[i] += dt;
										float ptm = packTimes[i];
										if ( ptm > 1f ) 
											ptm = 1f;
										GUI.skin = skinTextCentered;
										// A community pack shows how many of its ten level values
										// in column 3 are "1", plus column 1 at the left in the
										// editor skin's colour. A slot with an empty column 1
										// shows nothing.
										if ( packIndex-1 < SETTING_Community_Packs_Count && SETTING_Community_Packs[packIndex-1,1] != string.Empty ) {
											int tpc = 0;
											for ( int tp=0; tp<10; tp++ )
												if ( GetSettingValue ( SETTING_Community_Packs[packIndex-1,3], tp ) == "1" )
													tpc++;
											scc = tpc.ToString() + " / 10";
											skinTextCentered.label.normal.textColor = new Color ( 0,0,0,0.9f*ptm );
											GUI.Label ( new Rect(-98,-435+i*175+2,200,50), scc );
											skinTextCentered.label.normal.textColor = new Color ( skinText.label.normal.textColor.r,skinText.label.normal.textColor.g,skinText.label.normal.textColor.b,1f*ptm );
											GUI.Label ( new Rect(-100,-435+i*175,200,50), scc );
											scc = SETTING_Community_Packs[packIndex-1,1];
											skinTextCentered.label.normal.textColor = new Color ( 0,0,0,0.9f*ptm );
											GUI.Label ( new Rect(-488,-360+i*175+2,200,50), scc );
											skinTextCentered.label.normal.textColor = new Color ( skinEditorCentered.label.normal.textColor.r,skinEditorCentered.label.normal.textColor.g,skinEditorCentered.label.normal.textColor.b,1f*ptm );
											GUI.Label ( new Rect(-490,-360+i*175,200,50), scc );
										}
									}
								}
							}
							// Draw levels count of current pack
							if ( PackTab == 1 ) {
								// Check if there is some packs sequence unlock setting
								int unlockLevel = 0;
								// Slot positions i 2, 3 and 4 are locked behind 30, 60 and 90
								// falcons, tested against falconCountORIG, the total recorded when
								// counting finished. unlockLevel is the threshold minus the
								// animated falconCount, so it counts down on screen. For slot 2 it
								// shows 30 minus the current count and reaches 0 as the counter
								// passes 30.
								if ( i == 2 && falconCountORIG < 30 || i == 3 && falconCountORIG < 60 || i == 4 && falconCountORIG < 90 ) {
									unlockLevel = 30;
									if ( i == 3 ) unlockLevel = 60;
									else if ( i == 4 ) unlockLevel = 90;
									unlockLevel -= falconCount; // Unlocking about it
									// At exactly 0 the slot's material switches to another texture
									// offset and fireworks spawn, placed lower for each later slot
									// (y 0, -4, -8). Adding 100 to falconTime stops this from
									// firing again on the next event. It also keeps falconTime
									// above 1, so the remaining falcons are counted on every event
									// until it drops back.
									if ( unlockLevel == 0 && falconTime < 100f ) {
										// Displaying fireworks when pack is unlicked
										falconTime += 100f;
										if ( i == 2 )
											Pack3.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0,0.375f) );
										else if ( i == 3 )
											Pack4.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0,0.375f) );
										else if ( i == 4 )
											Pack5.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0,0.375f) );
										GameObject go = (GameObject) Instantiate ( Fireworks, new Vector3 ( 0,0-(i-2)*4,2 ), zeroRotation );
										go.audio.volume = 0.8f;
										if ( SETTING_Sound ) go.audio.Play ();
									}
								}
								
								// Adding caption shadow
								GUI.skin = skinCaptionCentered;
								skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.9f );
								GUI.Label ( new Rect(-278+ccSel,-370+i*175+2+ccSel,560,60), scc );
								// and the caption
								skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
								// Original pack captions use a separate colour while unlockLevel
								// is above 0. At 0 or below they use the normal caption colour.
								if ( unlockLevel > 0 )
									skinCaptionCentered.label.normal.textColor = new Color ( 0.84375f,0.6640625f,0.25390625f,1 );
								GUI.Label ( new Rect(-280+ccSel,-370+i*175+ccSel,560,60), scc );
								// CALCULATED_LEVELS_IN_PACK stores two numbers per pack, at
								// packIndex*2-2 and packIndex*2-1, shown as "a / b"; pack 3 reads
								// entries 4 and 5. The text uses the same fade-in gate as the
								// other tabs.
								scc = CALCULATED_LEVELS_IN_PACK[packIndex*2-2].ToString() + " / " + CALCULATED_LEVELS_IN_PACK[packIndex*2-1].ToString();
								if ( i == 0 && Pack1sub.renderer.enabled && Pack1sub.transform.position.y >= Pack1.transform.position.y+1.5f || i == 1 && Pack2sub.renderer.enabled && Pack2sub.transform.position.y >= Pack2.transform.position.y+1.5f || i == 2 && Pack3sub.renderer.enabled && Pack3sub.transform.position.y >= Pack3.transform.position.y+1.5f || i == 3 && Pack4sub.renderer.enabled && Pack4sub.transform.position.y >= Pack4.transform.position.y+1.5f || i == 4 && Pack5sub.renderer.enabled && Pack5sub.transform.position.y >= Pack5.transform.position.y+1.5f ) {
									packTimes[i] += dt;
									float ptm = packTimes[i];
									if ( ptm > 1f ) 
										ptm = 1f;
									GUI.skin = skinTextCentered;
									skinTextCentered.label.normal.textColor = new Color ( 0,0,0,0.9f*ptm );
									GUI.Label ( new Rect(-78,-435+i*175+2,160,60), scc );
									skinTextCentered.label.normal.textColor = new Color ( skinText.label.normal.textColor.r,skinText.label.normal.textColor.g,skinText.label.normal.textColor.b,1f*ptm );
									GUI.Label ( new Rect(-80,-435+i*175,160,60), scc );
								}
								
								// Showing how many fallcons to get for next level pack too
								if ( unlockLevel > 0 ) {
									// Locked slots show a hand icon with the number of falcons
									// still needed, and a second icon to the right.
									GUI.DrawTextureWithTexCoords ( new Rect ( -395,-430+i*175,180,180 ), TexHand, new Rect ( 0,0,0.125f,0.125f ), true );
									GUI.skin = skinCaptionCentered;
									scc = unlockLevel.ToString();
									skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
									for ( int k=3; k>0; k-- )
										GUI.Label ( new Rect(-395+k,-322+k+i*175,180,60), scc );
									skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,1f );
									GUI.Label ( new Rect(-395,-322+i*175,180,60), scc );
									GUI.DrawTextureWithTexCoords ( new Rect ( 205,-370+i*175,180,180 ), TexHand, new Rect ( 0.25f,0,0.125f,0.125f ), true );
								}
							}
						}
					}
					// Display page number
					string spages = packOrigPage.ToString() + " / " + packOrigPages.ToString();
					// The page label uses the page and page count of the active tab.
					if ( PackTab == 2 )
						spages = packCommunityPage.ToString() + " / " + packCommunityPages.ToString();
					else if ( PackTab == 3 )
						spages = packEditorPage.ToString() + " / " + packEditorPages.ToString();
					GUI.skin = skinCaptionCentered;
					skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
					for ( int k=3; k>0; k-- )
						GUI.Label ( new Rect(-200+k,580+k,400,80), spages );
					skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
					GUI.Label ( new Rect(-200,580,400,80), spages );
			}
			

			// LEVELS
			else if ( MODE == MODE_LEVEL_SELECT && (moding == 0 || ModeSetting == 8 || ModeSetting == 9 || ModeSetting == 20 || ModeSetting == 92 || ModeSetting == 100) && achievCount == 0 )
			{
				// Level grid for the selected pack. The pack name heads the screen with one dark
				// shadow 3 units down and right. On the editor tab it moves 175 units left and 6
				// down and uses the editor skin. sOffset is 0 here.
				GUI.skin = skinCaptionCentered;
				float sOffset = 0;
				float sEditor = 0;
				float scOffset = 0;
				if ( PackTab == 3 ) {
					GUI.skin = skinEditorCentered;
					scOffset = -175f;
					sEditor = 6f;
				}
				skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.9f );
				skinEditorCentered.label.normal.textColor = skinCaptionCentered.label.normal.textColor;
				GUI.Label ( new Rect(-277+sOffset+scOffset,-572+sOffset+sEditor,560,60), packNameSel );
				skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
				skinEditorCentered.label.normal.textColor = skinCaptionCentered.label.normal.textColor;
				GUI.Label ( new Rect(-280+sOffset+scOffset,-575+sOffset+sEditor,560,60), packNameSel );
				
				GUI.skin = skinHugeCentered;
				// The first original pack has 5 levels starting at index 0. Later original packs
				// have 25 levels starting at (packSel-2)*25+5, so pack 3 covers indices 30 to 54
				// of SETTING_ORIG_Levels. Community and editor packs have 10 levels, read from
				// their own column 3. levIsORIGCommunity is true only for the 25-level original
				// packs.
				int levPackCount = 25;
				int levPackStart = 0;
				bool levIsORIGCommunity = true;
				if ( PackTab == 1 ) {
					if ( packSel == 1 ) {
						levPackCount = 5;
						levIsORIGCommunity = false;
						levPackStart = 0;
					} else {
						levPackStart = (packSel-2)*25+5;
					}
					
				} else {
					levPackCount = 10;
					levIsORIGCommunity = false;
				}
				
				// Increased time to move blink registration ...
				levelProgressTime += dt;
				// Here showing it
				if ( PackTab == 1 ) {
					// The grid has levPackCount/5 rows of five, so 5 levels give one row and 25
					// give five. Level numbers restart at 1 for each pack, and levSel is compared
					// with that 1-based number.
					for ( int ly=0; ly<levPackCount/5; ly++ ) {
						for ( int lx=0; lx<5; lx++ ) {
							int levP = levPackStart+ly*5+lx;
							// The stored value picks the tile. "-" pulses; "-" and "0" to "4" use
							// one tile cell; anything else uses another cell plus the overlay
							// further down.
							string levResult = GetSettingValue ( SETTING_ORIG_Levels, levP );
							float levScale = 1;
							float levAdjust = 0;
							// Animation of blinking level ...
							if ( levResult == "-" ) {
								// Do twice larger animation
								if ( levelProgressTime < 0.2f ) {
									// The pulse grows the tile from 1 to 1.1 over the first 0.2 s
									// and back to 1.0 by 0.4 s; at 0.1 s the scale is 1.05. Past
									// 0.4 s it stays at 1 until the 2 s cycle wraps.
									levScale = 1f + levelProgressTime/2f;
								} else if ( levelProgressTime < 0.4f ) {
									levScale = 1.1f - (levelProgressTime-0.2f)/2f;
								}
								// Animation time gap ...
								while ( levelProgressTime > 2f ) {
									// The wrap runs only while a "-" level is drawn, and each wrap
									// plays a tick if sound is on and none is playing.
									// levelProgressTime is shared by every "-" tile on the page,
									// so they pulse together.
									levelProgressTime -= 2f;
									// Play sound also
									if ( SETTING_Sound && !audioCink.isPlaying )
										audioCink.Play();
								}
								// levAdjust shifts the rect up and left by half the growth, so the
								// tile grows around its centre. At scale 1.1 the 160-unit tile
								// grows 16 units and moves 8.
								levAdjust = 160f * (levScale-1)/2;
							}
							// The selected level has its own cell. It is checked first, so it
							// takes priority over the value-based cells.
							if ( ly*5+lx+1 == levSel ) {
								GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200-levAdjust,-460+ly*200-levAdjust,160f*levScale,160f*levScale), TexLevels, new Rect ( 0.625f,0.375f,0.125f,0.125f ), true );
							} else if ( levResult == "-" || levResult == "0" || levResult == "1" || levResult == "2" || levResult == "3" || levResult == "4" ) {
								GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200-levAdjust,-460+ly*200-levAdjust,160f*levScale,160f*levScale), TexLevels, new Rect ( 0.5f,0.375f,0.125f,0.125f ), true );
							} else {
								GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-460+ly*200,160,160), TexLevels, new Rect ( 0.75f,0.375f,0.125f,0.125f ), true );
							}
							// Only 25-level original packs show a strip under the tile: one cell
							// each for "0", "1" and "2", and a shared one for "3" and "4".
							if ( levIsORIGCommunity ) {
								if ( levResult == "0" )
									GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-370+ly*200,160,40), TexLevels, new Rect ( 0.875f,0.46875f,0.125f,0.03125f ), true );
								else if ( levResult == "1" )
									GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-370+ly*200,160,40), TexLevels, new Rect ( 0.875f,0.4375f,0.125f,0.03125f ), true );
								else if ( levResult == "2" )
									GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-370+ly*200,160,40), TexLevels, new Rect ( 0.875f,0.40625f,0.125f,0.03125f ), true );
								else if ( levResult == "3" || levResult == "4" )
									GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-370+ly*200,160,40), TexLevels, new Rect ( 0.875f,0.375f,0.125f,0.03125f ), true );
							}
							// Drawing level number
							skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
							// The number's shadow moves down by a quarter of levAdjust while the
							// number itself moves up by half of it, so the two spread apart as the
							// tile pulses.
							for ( int k=3; k>0; k-- )
								GUI.Label ( new Rect(-490+lx*200+k,-440+ly*200+k+levAdjust/4f,180,70), (ly*5+lx+1).ToString() );
							skinHugeCentered.label.normal.textColor = new Color ( 0.2734375f,0.08984375f,0,1f );
							GUI.Label ( new Rect(-490+lx*200,-440+ly*200-levAdjust/2f,180,70), (ly*5+lx+1).ToString() );
							// HIDDEN LEVEL in ORIG Community Pack
							if ( levResult != "-" && levResult != "0" && levResult != "1" && levResult != "2" && levResult != "3" && levResult != "4" )
								GUI.DrawTextureWithTexCoords ( new Rect(-485+lx*200,-470+ly*200,180,180), TexLevels, new Rect ( 0.875f,0.125f,0.125f,0.125f ), true );
							// If first pack ... showing swipe down hint if needed
							if ( PackTab == 1 && packSel == 1 ) {
								// On the first original pack, a hand hint is drawn over every tile
								// whose value is "0" to "4".
								if ( levResult == "0" || levResult == "1" || levResult == "2" || levResult == "3" || levResult == "4" ) {
									GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200+30,-460+ly*200+30,180,180), TexHand, new Rect ( 0.375f,0f,0.125f,0.125f ), true );
								}
							}
						}
					}
				} else if ( PackTab == 3 ) {
					for ( int ly=0; ly<levPackCount/5; ly++ ) {
						for ( int lx=0; lx<5; lx++ ) {
							int levP = ly*5+lx;
							// Editor pack values "5" and "6" each have their own tile cell,
							// selected or not. Any other value uses the default pair.
							string levResult = GetSettingValue ( SETTING_Editor_Packs[packSel-1,3], levP );
							if ( ly*5+lx+1 == levSel ) {
								if ( levResult != "5" && levResult != "6" )
									GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-460+ly*200,160,160), TexLevels, new Rect ( 0.625f,0.25f,0.125f,0.125f ), true );
								else if ( levResult == "5" )
									GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-460+ly*200,160,160), TexLevels, new Rect ( 0.875f,0.25f,0.125f,0.125f ), true );
								else if ( levResult == "6" )
									GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-460+ly*200,160,160), TexLevels, new Rect ( 0.625f,0.125f,0.125f,0.125f ), true );
							} else if ( levResult != "5" && levResult != "6" ) {
								GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-460+ly*200,160,160), TexLevels, new Rect ( 0.5f,0.25f,0.125f,0.125f ), true );
							} else if ( levResult == "5" ) {
								GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-460+ly*200,160,160), TexLevels, new Rect ( 0.75f,0.25f,0.125f,0.125f ), true );
							} else if ( levResult == "6" ) {
								GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-460+ly*200,160,160), TexLevels, new Rect ( 0.5f,0.125f,0.125f,0.125f ), true );
							}
							// Drawing level number
							skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
							for ( int k=3; k>0; k-- )
								GUI.Label ( new Rect(-490+lx*200+k,-440+ly*200+k,180,70), (ly*5+lx+1).ToString() );
							skinHugeCentered.label.normal.textColor = new Color ( 0.2734375f,0.08984375f,0,1f );
							GUI.Label ( new Rect(-490+lx*200,-440+ly*200,180,70), (ly*5+lx+1).ToString() );
						}
					}
				} else if ( PackTab == 2 ) {
					// Community
					for ( int ly=0; ly<levPackCount/5; ly++ ) {
						for ( int lx=0; lx<5; lx++ ) {
							int levP = ly*5+lx;
							// Community levels all use the same tile cells; only a value of "1"
							// adds the hand hint.
							string levResult = GetSettingValue ( SETTING_Community_Packs[packSel-1,3], levP );
							if ( ly*5+lx+1 == levSel ) {
								GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-460+ly*200,160,160), TexLevels, new Rect ( 0.625f,0.375f,0.125f,0.125f ), true );
							} else {
								GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200,-460+ly*200,160,160), TexLevels, new Rect ( 0.5f,0.375f,0.125f,0.125f ), true );
							}
							// Drawing level number
							skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
							for ( int k=3; k>0; k-- )
								GUI.Label ( new Rect(-490+lx*200+k,-440+ly*200+k,180,70), (ly*5+lx+1).ToString() );
							skinHugeCentered.label.normal.textColor = new Color ( 0.2734375f,0.08984375f,0,1f );
							GUI.Label ( new Rect(-490+lx*200,-440+ly*200,180,70), (ly*5+lx+1).ToString() );
							// If first pack ... showing swipe down hint if needed
							if ( levResult == "1" ) {
								GUI.DrawTextureWithTexCoords ( new Rect(-480+lx*200+30,-460+ly*200+30,180,180), TexHand, new Rect ( 0.375f,0f,0.125f,0.125f ), true );
							}
						}
					}
				}
			// PAUSED or STARTING LEVEL
			} else if ( (MODE == MODE_PAUSE || MODE == MODE_PREGAME || (MODE == MODE_FINISHED && moding < 1f) || ModeSetting == 11) && ((pausing >= 0f && pausing < 2f) || pausing < -1f) && ModeSetting != 14 ) {
				// Display pause or level finished stuffs
						GUI.skin = skinJumboCentered;
						// Pause, pre-game and settling finish screens show the pack name in the
						// jumbo skin with a five-layer shadow, and "Level n" beneath it. pausing
						// must be in [0, 2) or below -1, and ModeSetting 14 suppresses the block.
						skinJumboCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
						for ( int i=5; i>0; i-- )
							GUI.Label ( new Rect(-600+i,290+i,1200,80), packNameSel );
						skinJumboCentered.label.normal.textColor = new Color ( 0.90625f,0.86328125f,0.5546875f,1f );
						GUI.Label ( new Rect(-600,290,1200,80), packNameSel );
						GUI.skin = skinCaptionCentered;
						string scc = string.Format ( "Level {0}", levSel );
						skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
						for ( int i=5; i>0; i-- )
							GUI.Label ( new Rect(-300+i,370+i,600,60), scc );
						skinCaptionCentered.label.normal.textColor = new Color ( 0.859375f,0.796875f,0.3203125f,1f );
						GUI.Label ( new Rect(-300,370,600,60), scc );
						
						if ( MODE == MODE_PAUSE || MODE == MODE_FINISHED ) {
							// Level not cheated, show buttons
							if ( !nextLevel ) {
								// After a finish with STAT_LAST_Minutes at 60 or more and
								// achievement 65 not yet set, a type 8 dialog opens with its own
								// caption and text. Setting STAT_LAST_Minutes back to 0 first
								// stops it from opening again on the next event.
								if ( MODE == MODE_FINISHED && STAT_LAST_Minutes >= 60 && AchieveNotSet(65) ) {
									STAT_LAST_Minutes = 0;
									DialogCaption = "Like this game?";
									DialogText = "Rate it on Store and gain 'Game Reviewer' achievement!";
									ShowDialog ( 8 );
								}
								// PAUSE
								if ( pauseBlinkCount < 5 && achievTime == 0 ) {
									// Sun rise texts
									pauseBlink += dt;
									// Blink cycles last 1.1 s. The while loop carries any surplus
									// into the next cycle and counts completed cycles in
									// pauseBlinkCount.
									while ( pauseBlink >= 1.1f ) {
										pauseBlink -= 1.1f;
										pauseBlinkCount++;
									}
									// The word is visible during the first 0.6 s of each cycle and
									// hidden while a dialog is open. Cycles 0 to 2 are full
									// strength, cycle 3 uses 0.5 shadow and 0.75 text alpha, and
									// cycle 4 uses 0.2 and 0.4. From count 5 on nothing is drawn,
									// so there are five blinks in all.
									if ( pauseBlink >= 0f && pauseBlink <= 0.6f && pauseBlinkCount < 5 && !DIALOG ) {
										float pba = 1f;
										float pbb = 1f;
										if ( pauseBlinkCount == 3 ) {
											pba = 0.5f;
											pbb = 0.75f;
										} else if ( pauseBlinkCount == 4 ) {
											pba = 0.2f;
											pbb = 0.4f;
										}
										GUI.skin = skinHugeCentered;
										scc = "PAUSE";
										// The same blinking word reads PAUSE while paused and NEXT
										// on the finish screen.
										if ( MODE == MODE_FINISHED ) scc = "NEXT";
										skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.3f*pba );
										for ( int i=5; i>0; i-- )
											GUI.Label ( new Rect(-300+i,-105+i,600,60), scc );
										skinHugeCentered.label.normal.textColor = new Color ( 0.90625f,0.86328125f,0.5546875f,1f*pbb );
										GUI.Label ( new Rect(-300,-105,600,60), scc );
									}
								}
							}
						}
			// MENU
			} else if ( MODE == MODE_MENU && moding == 0 && pausing == 0 && pauseBlinkCount < 5 ) {
				// PLAY
					// Sun rise texts
					pauseBlink += dt;
					// The main menu runs the same blink on the shared pauseBlink and
					// pauseBlinkCount with the word PLAY, but only while the menu is settled with
					// no pause animation.
					while ( pauseBlink >= 1.1f ) {
						pauseBlink -= 1.1f;
						pauseBlinkCount++;
					}
					if ( pauseBlink >= 0f && pauseBlink <= 0.6f && pauseBlinkCount < 5 && !DIALOG ) {
						float pba = 1f;
						float pbb = 1f;
						if ( pauseBlinkCount == 3 ) {
							pba = 0.5f;
							pbb = 0.75f;
						} else if ( pauseBlinkCount == 4 ) {
							pba = 0.2f;
							pbb = 0.4f;
						}
						GUI.skin = skinHugeCentered;
						string scc = "PLAY";
						skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.3f*pba );
						for ( int i=5; i>0; i-- )
							GUI.Label ( new Rect(-300+i,-105+i,600,60), scc );
						skinHugeCentered.label.normal.textColor = new Color ( 0.90625f,0.86328125f,0.5546875f,1f*pbb );
						GUI.Label ( new Rect(-300,-105,600,60), scc );
					}
			}
		}
		
		// Show finished tars ...
		if ( MODE == MODE_FINISHED && moding < 1f && pausing < 1.9f && finishedStars >= 0 )
		{
			// Default start moment
			starring += 2f * dt;
			// Show stars all the time ...
			Star1.renderer.enabled = true;
			// Finish stars: starring grows at twice the frame time, so each star takes 0.5 s. The
			// three empty star objects are forced visible on every event of this block, and each
			// active star fills in during its own unit of starring.
			Star2.renderer.enabled = true;
			Star3.renderer.enabled = true;
			bool drawStar1 = false;
			bool drawStar2 = false;
			bool drawStar3 = false;
			// Star k animates while starring is in [k, k+1) and finishedStars is at least k. Its
			// alpha is starring-k and its size shrinks from 60 to 4.5, so at starring 1.5 star 1
			// has alpha 0.5 and scale 32.25. Earlier stars are pinned at 4.5 in later phases.
			if ( starring >= 1 && starring < 2 && finishedStars >= 1 ) {
				// First Star Showing
				float st1 = starring-1;
				Color c = new Color ( 1,1,1,st1 );
				Star1Active.renderer.material.SetColor ( "_Color", c );
				Star1Active.transform.localScale = new Vector3(Mathf.Lerp(60f,4.5f,st1),Mathf.Lerp(60f,4.5f,st1),1f);
				drawStar1 = true;
			} else if ( starring >= 2 && starring < 3 && finishedStars >= 2 ) {
				// First Star Showing
				Star1Active.transform.localScale = new Vector3(4.5f,4.5f,1f);
				drawStar1 = true;
				// Second Star Showing
				float st2 = starring-2;
				Color c = new Color ( 1,1,1,st2 );
				Star2Active.renderer.material.SetColor ( "_Color", c );
				Star2Active.transform.localScale = new Vector3(Mathf.Lerp(60f,4.5f,st2),Mathf.Lerp(60f,4.5f,st2),1f);
				drawStar2 = true;
			} else if ( starring >= 3 && starring < 4 && finishedStars >= 3 ) {
				// First Star Showing
				Star1Active.transform.localScale = new Vector3(4.5f,4.5f,1f);
				drawStar1 = true;
				// Second Star Showing
				Star2Active.transform.localScale = new Vector3(4.5f,4.5f,1f);
				drawStar2 = true;
				// Third Star Showing
				float st3 = starring-3;
				Color c = new Color ( 1,1,1,st3 );
				Star3Active.renderer.material.SetColor ( "_Color", c );
				Star3Active.transform.localScale = new Vector3(Mathf.Lerp(60f,4.5f,st3),Mathf.Lerp(60f,4.5f,st3),1f);
				drawStar3 = true;
			}
			// Maintain showing stars all the time after they got created
			if ( finishedStars >= 1 && starring >= 1 ) {
				// These checks keep each earned star drawn after its phase has passed. Once the
				// next phase begins they snap its scale to 4.5, since the last animated frame
				// usually stops short of it.
				drawStar1 = true;
				if ( starring >= 2 )
					if ( Star1Active.transform.localScale.x != 4.5f )
						Star1Active.transform.localScale = new Vector3(4.5f,4.5f,1f);
			}
			if ( finishedStars >= 2 && starring >= 2 ) {
				drawStar2 = true;
				if ( starring >= 3 )
					if ( Star2Active.transform.localScale.x != 4.5f )
						Star2Active.transform.localScale = new Vector3(4.5f,4.5f,1f);
			}
			if ( finishedStars >= 3 && starring >= 3 ) {
				drawStar3 = true;
				if ( starring >= 4 )
					if ( Star3Active.transform.localScale.x != 4.5f )
						Star3Active.transform.localScale = new Vector3(4.5f,4.5f,1f);
			}
			// Show info
			if ( drawStar1 && !Star1Active.renderer.enabled && SETTING_Sound )
				Star1.audio.Play ();
			// A star's sound plays when the star is about to become visible. drawStar is compared
			// with the renderer's current state before the assignments below, so this order must
			// be kept.
			if ( drawStar2 && !Star2Active.renderer.enabled && SETTING_Sound )
				Star2.audio.Play ();
			if ( drawStar3 && !Star3Active.renderer.enabled && SETTING_Sound )
				Star3.audio.Play ();
			// Don't hide them
			Star1Active.renderer.enabled = drawStar1;
			Star2Active.renderer.enabled = drawStar2;
			Star3Active.renderer.enabled = drawStar3;
		} else {
			// Outside the finish display all six star objects are hidden. Star1's renderer serves
			// as the flag that they are still shown.
			if ( Star1.renderer.enabled ) {
				// Hide stars
				Star1.renderer.enabled = false;
				Star2.renderer.enabled = false;
				Star3.renderer.enabled = false;
				Star1Active.renderer.enabled = false;
				Star2Active.renderer.enabled = false;
				Star3Active.renderer.enabled = false;
			}
		}
		
		// Visualize dialogs ...
		if ( DIALOG ) {
			// Showing background
			GUI.DrawTextureWithTexCoords ( new Rect(-385,-245,770,350), TexHand, new Rect ( DialogBack.renderer.material.mainTextureOffset.x, DialogBack.renderer.material.mainTextureOffset.y, 0.5f,0.25f ), true );
			// Showing icons based on state
			if ( DialogYes.renderer.enabled )
				GUI.DrawTextureWithTexCoords ( new Rect(-230,-5,155,155), TexHand, new Rect ( DialogYes.renderer.material.mainTextureOffset.x, DialogYes.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			// The dialog background and buttons come from the TexHand atlas at the texture offsets
			// of DialogBack, DialogYes, DialogOK and DialogNo. A button is drawn only while its
			// object's renderer is enabled, so the GUI copy follows those objects' state.
			if ( DialogOK.renderer.enabled )
				GUI.DrawTextureWithTexCoords ( new Rect(-77.5f,-5,155,155), TexHand, new Rect ( DialogOK.renderer.material.mainTextureOffset.x, DialogOK.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			if ( DialogNo.renderer.enabled )
				GUI.DrawTextureWithTexCoords ( new Rect(75,-5,155,155), TexHand, new Rect ( DialogNo.renderer.material.mainTextureOffset.x, DialogNo.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			// Texts
			string sCaption = "?";
			// Unknown dialog types keep "?" as caption and text. Types 5 and up use DialogCaption
			// and DialogText as set by the caller, as the finish-screen branch does for type 8.
			string sText = "?";
			// Messages by type
			if ( DialogType == 1 ) {
				sCaption = "Quit game?";
				sText = "Really abandon scarabs on their difficult journey?";
			} else if ( DialogType == 2 ) {
				sCaption = "Back to menu?";
				sText = "Abandon your level and return to main menu?";
				if ( MODE == MODE_FINISHED ) 
					sText = "Stop your journey and return to main menu?";
			} else if ( DialogType == 3 ) {
				sCaption = "Restart level?";
				sText = "Abandon your level and start over?";
				if ( MODE == MODE_FINISHED )
					sText = "Try this level one more time?";
			} else if ( DialogType == 4 ) {
				sCaption = "Level pack locked";
				string strf = "Falcon";
				// Type 4 computes the missing falcons as DialogParam minus falconCountORIG, and
				// uses the plural word when the count is above 1.
				int toFalcons = DialogParam - falconCountORIG;
				if ( toFalcons > 1 ) strf += "s";
				sText = "Gain " + toFalcons.ToString () + " more " + strf + "     to unlock this level pack!";
				// The text leaves five spaces after the count, where the falcon icon is drawn. The
				// icon shifts right as the count gets longer: a count of 1 keeps x 165, 5 gives
				// 177 and 12 gives 190.
				float fAdjust = 0;
				if ( toFalcons > 1 ) fAdjust = 12f;
				if ( toFalcons > 9 ) fAdjust = 25f;
				GUI.DrawTextureWithTexCoords ( new Rect(165+fAdjust,-130,50,100), TexLevels, new Rect ( 0.25f,0.0625f,0.03125f,0.0625f ), true );
			} else if ( DialogType >= 5 ) {
				sCaption = DialogCaption;
				sText = DialogText;
			}
			GUI.skin = skinHugeCentered;
			skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
			for ( int i=3; i>0; i-- )
				GUI.Label ( new Rect(-360+i,-200+i,720,80), sCaption );
			skinHugeCentered.label.normal.textColor = new Color ( 0.19921875f,0.06640625f,0.01171875f,1f) ;
			GUI.Label ( new Rect(-360,-200,720,80), sCaption );
			GUI.skin = skinTextCentered;
			skinTextCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
			// The body text uses a two-layer shadow instead of three.
			for ( int i=2; i>0; i-- )
				GUI.Label (	new Rect(-320+i,-115+i,640,120), sText );
			skinTextCentered.label.normal.textColor = new Color ( 0.27734375f,0.14453125f,0.08984375f,1f );
			GUI.Label ( new Rect(-320,-115,640,120), sText );
		}

		// Visualize internet level pack info fill form
		if ( NAMEFORM ) {
			// Showing background
			GUI.DrawTextureWithTexCoords ( new Rect(-500,-465,1000,500), TexHand, new Rect ( DialogBack.renderer.material.mainTextureOffset.x, DialogBack.renderer.material.mainTextureOffset.y, 0.5f,0.25f ), true );
			// Showing icons based on state
			GUI.DrawTextureWithTexCoords ( new Rect(-77.5f,-5,155,155), TexHand, new Rect ( DialogOK.renderer.material.mainTextureOffset.x, DialogOK.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			// Caption texts
			GUI.DrawTextureWithTexCoords ( new Rect(-384,-210,155,155), TexCheck, new Rect ( Form1L.renderer.material.mainTextureOffset.x, Form1L.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			// The name form's four check cells take their atlas offsets from Form1L, Form1R,
			// Form2L and Form2R. Name1 and Name2 are shown side by side with the usual shadow.
			GUI.DrawTextureWithTexCoords ( new Rect(-189,-210,155,155), TexCheck, new Rect ( Form1R.renderer.material.mainTextureOffset.x, Form1R.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(34,-210,155,155), TexCheck, new Rect ( Form2L.renderer.material.mainTextureOffset.x, Form2L.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(229,-210,155,155), TexCheck, new Rect ( Form2R.renderer.material.mainTextureOffset.x, Form2R.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			GUI.skin = skinHugeCentered;
			string sQuest = "Edit Pack Name";
			skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
			for ( int i=3; i>0; i-- )
				GUI.Label ( new Rect(-450+i,-400+i,900,80), sQuest );
			skinHugeCentered.label.normal.textColor = new Color ( 0.19921875f,0.06640625f,0.01171875f,1 );
			GUI.Label ( new Rect(-450,-400,900,80), sQuest );
			GUI.skin = skinCaptionCentered;
			skinCaptionCentered.label.normal.textColor = new Color ( 0, 0, 0, 0.2f );
			for ( int i=3; i>0; i-- )
				GUI.Label ( new Rect(-460+i,-300+i,500,80), Name1 );
			for ( int i=3; i>0; i-- )
				GUI.Label ( new Rect(-45+i,-300+i,500,80), Name2 );
			skinCaptionCentered.label.normal.textColor = new Color ( 1, 1, 1, 1 );
			GUI.Label ( new Rect(-460,-300,500,80), Name1 );
			GUI.Label ( new Rect(-45,-300,500,80), Name2 );
		}
		
		// Visualize internet level search fill form
		if ( SEARCHFORM ) {
			// Showing background
			GUI.DrawTextureWithTexCoords ( new Rect(-470,-465,940,600), TexHand, new Rect ( DialogBack.renderer.material.mainTextureOffset.x, DialogBack.renderer.material.mainTextureOffset.y, 0.5f,0.25f ), true );
			// Showing icons based on state
			GUI.DrawTextureWithTexCoords ( new Rect(-77.5f,-5,155,155), TexHand, new Rect ( DialogOK.renderer.material.mainTextureOffset.x, DialogOK.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			// Caption texts
			GUI.DrawTextureWithTexCoords ( new Rect(-384,-400,155,155), TexCommunity, new Rect ( SForm0.renderer.material.mainTextureOffset.x, SForm0.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			// The search form's keys mirror SForm0 to SForm9, SFormBack and SFormDash. Each key
			// cell is read from TexCommunity at its object's texture offset, laid out in a 5 by 2
			// grid with a 154-unit pitch.
			GUI.DrawTextureWithTexCoords ( new Rect(-230,-400,155,155), TexCommunity, new Rect ( SForm1.renderer.material.mainTextureOffset.x, SForm1.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(-76,-400,155,155), TexCommunity, new Rect ( SForm2.renderer.material.mainTextureOffset.x, SForm2.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(78,-400,155,155), TexCommunity, new Rect ( SForm3.renderer.material.mainTextureOffset.x, SForm3.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(232,-400,155,155), TexCommunity, new Rect ( SForm4.renderer.material.mainTextureOffset.x, SForm4.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			
			GUI.DrawTextureWithTexCoords ( new Rect(-384,-246,155,155), TexCommunity, new Rect ( SForm5.renderer.material.mainTextureOffset.x, SForm5.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(-230,-246,155,155), TexCommunity, new Rect ( SForm6.renderer.material.mainTextureOffset.x, SForm6.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(-76,-246,155,155), TexCommunity, new Rect ( SForm7.renderer.material.mainTextureOffset.x, SForm7.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(78,-246,155,155), TexCommunity, new Rect ( SForm8.renderer.material.mainTextureOffset.x, SForm8.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(232,-246,155,155), TexCommunity, new Rect ( SForm9.renderer.material.mainTextureOffset.x, SForm9.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			
			GUI.DrawTextureWithTexCoords ( new Rect(-384,-92,155,155), TexCommunity, new Rect ( SFormBack.renderer.material.mainTextureOffset.x, SFormBack.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			GUI.DrawTextureWithTexCoords ( new Rect(232,-92,155,155), TexCommunity, new Rect ( SFormDash.renderer.material.mainTextureOffset.x, SFormDash.renderer.material.mainTextureOffset.y, 0.125f,0.25f ), true );
			
			GUI.skin = skinHugeCentered;
			string texty = string.Empty;
			for ( int y=0; y<2; y++ )
				for ( int x=0; x<5; x++ ) {
					// The digit labels follow the grid: row y, column x shows y*5+x, so the middle
					// key of the second row shows 7.
					texty =  (y*5+x).ToString();
					skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
					for ( int i=3; i>0; i-- )
						GUI.Label ( new Rect(-358+x*154+i,-350+y*154+i,100,80), texty );
					skinHugeCentered.label.normal.textColor = new Color ( 0.19921875f,0.06640625f,0.01171875f,1 );
					GUI.Label ( new Rect(-358+x*154,-350+y*154,100,80), texty );
				}
			// The bottom row has only a "<" key at the left and a "-" key at the right.
			texty = "<";
			skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
			for ( int i=3; i>0; i-- )
				GUI.Label ( new Rect(-358+i,-42+i,100,80), texty );
			skinHugeCentered.label.normal.textColor = new Color ( 0.19921875f,0.06640625f,0.01171875f,1 );
			GUI.Label ( new Rect(-358,-42,100,80), texty );
			texty = "-";
			skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
			for ( int i=3; i>0; i-- )
				GUI.Label ( new Rect(258+i,-42+i,100,80), texty );
			skinHugeCentered.label.normal.textColor = new Color ( 0.19921875f,0.06640625f,0.01171875f,1 );
			GUI.Label ( new Rect(258,-42,100,80), texty );
		}

		// Visualize inter pack rating form
		if ( RATINGFORM ) {
			// Showing background
			GUI.DrawTextureWithTexCoords ( new Rect(-470,-465,940,500), TexHand, new Rect ( DialogBack.renderer.material.mainTextureOffset.x, DialogBack.renderer.material.mainTextureOffset.y, 0.5f,0.25f ), true );
			// Showing icons based on state
			GUI.DrawTextureWithTexCoords ( new Rect(-77.5f,-5,155,155), TexHand, new Rect ( DialogOK.renderer.material.mainTextureOffset.x, DialogOK.renderer.material.mainTextureOffset.y, 0.125f,0.125f ), true );
			// Star textures
			float yOrig = 0.25f;
			// yOrig starts at the cell at y 0.25 and switches to the cell at 0.375 at the first
			// star position not covered by RatingStars, never switching back. With RatingStars 3
			// the first three stars use 0.25 and the last two use 0.375.
			if ( RatingStars <= 0 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(-374,-390,128,128), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
			if ( RatingStars <= 1 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(-220,-390,128,128), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
			if ( RatingStars <= 2 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(-66,-390,128,128), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
			if ( RatingStars <= 3 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(88,-390,128,128), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
			if ( RatingStars <= 4 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(242,-390,128,128), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
			GUI.skin = skinHugeCentered;
			// The prompt reads "Rate With 1-5 Stars" before a choice, "Rate With 1 Star" for one,
			// and "Rate With n Stars" otherwise.
			string sQuest = "Rate With ";
			if ( RatingStars == 0 ) sQuest += "1-5 ";
			else sQuest += RatingStars.ToString() + " ";
			if ( RatingStars == 1 ) sQuest += "Star";
			else sQuest += "Stars";
			skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.2f );
			for ( int i=3; i>0; i-- )
				GUI.Label ( new Rect(-400+i,-190+i,800,80), sQuest );
			skinHugeCentered.label.normal.textColor = new Color ( 0.19921875f,0.06640625f,0.01171875f,1 );
			GUI.Label ( new Rect(-400,-190,800,80), sQuest );			
		} else if ( MODE == MODE_LEVEL_SELECT &&  PackTab == 2 && SETTING_Community_Packs[packSel-1,4] != string.Empty ) {
			// Pack rating information
			int prat = Convert.ToInt32 ( SETTING_Community_Packs[packSel-1,4] );
			// Without the rating form, the level-select screen of a community pack whose column 4
			// is not empty shows that value as five smaller stars, using the same rule. The column
			// must hold an integer.
			float yOrig = 0.25f;
			if ( prat <= 0 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(-294,140,96,96), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
			if ( prat <= 1 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(-174,140,96,96), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
			if ( prat <= 2 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(-54,140,96,96), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
			if ( prat <= 3 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(66,140,96,96), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
			if ( prat <= 4 ) yOrig = 0.375f;
			GUI.DrawTextureWithTexCoords ( new Rect(186,140,96,96), TexCommunity, new Rect ( 0.8125f,yOrig,0.0625f,0.125f ), true );
		}

		// Show falcons total count
		if ( MODE == MODE_GAME || MODE == MODE_PAUSE || MODE == MODE_FINISHED )
		{
			// In play, pause and finish, the falcon indicator is hidden for the first original
			// pack and for community packs. Otherwise its atlas offset follows TotalTouches
			// against the ascending thresholds in levelStars. With thresholds 10, 15 and 20, 12
			// touches select the second offset and 21 select the last.
			if ( (PackTab == 1 && packSel == 1) || PackTab == 2 ) {
				GameFalcons.renderer.enabled = false;
			} else {
				GameFalcons.renderer.enabled = true;
				if ( TotalTouches <= levelStars[0] ) {
					// Full star
					GameFalcons.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0.875f,0.375f) );
				} else if ( TotalTouches <= levelStars[1] ) {
					// Left star
					GameFalcons.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0.875f,0.40625f) );
				} else if ( TotalTouches <= levelStars[2] ) {
					// Middle star
					GameFalcons.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0.875f,0.4375f) );
				} else {
					// Miss
					GameFalcons.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0.875f,0.46875f) );
				}
			}
		} else {
			GameFalcons.renderer.enabled = false;
		}

		// Showing found achievements
		if ( MODE == MODE_FINISHED || achievForce ) {
			// Not showing anything when dialog is active ... no overflow with other dialogs any more to warn user more than once!
			if ( !DIALOG ) {
				// Check if there is any achievement to show in queue
				if ( achievCount > 0 ) {
					// Doing it when level is finished, and stars are shown (or showing is forced)
					if ( moding == 1 || achievForce ) {
						// Queued achievements: displayAchieves[0] is the head and achievCount is
						// the number queued. On the finish screen they start once moding is 1;
						// achievForce shows them on any screen.
						int achiev = displayAchieves[0];
						// Playing sound as the first thing just once
						if ( !achievForce && achievTime == 0 ) {
							// The sound, and fireworks for head values 95 to 99, start while
							// achievTime is still exactly 0 and the display is not forced.
							if ( SETTING_Sound ) audioAchiev.Play();
							// Especial fireworks for at least level 3-1
							if ( achiev >= 95 && achiev <= 99 ) {
								GameObject go = (GameObject) Instantiate ( Fireworks, new Vector3 ( 0,0,2 ), zeroRotation );
								go.audio.volume = 0.8f;
								if ( SETTING_Sound ) go.audio.Play ();
							}
						}
						// A negative achievTime holds the popup back; it is drawn only from 0 on.
						if ( achievTime >= 0 ) {
							// Show achievement from top
							Achiev.renderer.enabled = true;
							Achiev.transform.position = new Vector3 ( 0, 0, 2 );
							// at is the popup's alpha and ay the vertical offset of its texts;
							// they are 1 and 110 while the popup rests.
							float at = 1;
							float ay = 110;
							// Make it visible in two seconds
							if ( achievTime < 0.5 ) {
								// During the first 0.5 s the alpha is 2t, ay moves from 990 to 110
								// and the Achiev object rises from -20 to 0. At 0.25 s the alpha
								// is 0.5 and ay is 550.
								at = achievTime*2f;
								ay = Mathf.Lerp ( 990f, 110f, 2f*achievTime );
								Achiev.transform.position = new Vector3 ( 0, Mathf.Lerp ( -20f, 0f, 2f*achievTime ), 2 );
							}
							// And hide it in one second
							if ( achievTime > 6.5 ) {
								// From 6.5 s to 7 s the exit mirrors the entry: the alpha is
								// (7-t)*2, ay moves from 110 toward -760, and the object moves
								// from 0 toward 20.
								at = (7-achievTime)*2;
								ay = Mathf.Lerp ( -760f, 110f, (7-achievTime)*2f );
								Achiev.transform.position = new Vector3 ( 0, Mathf.Lerp ( 20f, 0f, (7-achievTime)*2f ), 2 );
							}
							// Shift it up by 220
							Color c = new Color ( 1,1,1,at );
							Achiev.renderer.material.SetColor ( "_Color", c );
							// Small caption
							GUI.skin = skinHugeCentered;
							skinHugeCentered.label.normal.textColor = new Color ( 0.90234375f,0.796875f,0.55078125f,1 * at );
							GUI.Label ( new Rect(-500,-120+ay,1000,60), DATA_Achievements[achiev*2] );
							// Bigger text
							GUI.skin = skinTextCentered;
							skinTextCentered.label.normal.textColor = new Color ( 0.80078125f,0.60546875f,0.171875f,1 * at );
							GUI.Label ( new Rect(-400,-50+ay,800,60), DATA_Achievements[achiev*2+1] );
							// And caption with value
							GUI.skin = skinCaptionCentered;
							skinCaptionCentered.label.normal.textColor = new Color ( 0,0,0,0.2f * at );
							string sachs = DATA_Achievement_Points[achiev].ToString();
							for ( int i=3; i>0; i-- )
								GUI.Label ( new Rect(-100+i,-275+i+ay,200,100), sachs );
							skinCaptionCentered.label.normal.textColor = new Color ( 0.1484375f,0.03515625f,0,1 * at );
							GUI.Label ( new Rect(-100,-275+ay,200,100), sachs );
							
							// The reset colours are restored right after the popup texts, before
							// anything else in this event uses the skins.
							skinCaption.label.normal.textColor = CaptionColor;
							skinText.label.normal.textColor = TextColor;
							skinCaptionCentered.label.normal.textColor = skinCaption.label.normal.textColor;
							skinTextCentered.label.normal.textColor = skinText.label.normal.textColor;
							
							// Showing levels for specific levels
							float adjustX = 0;
							// For the same indices as the achievement list (2, 7, 12, 17, 22), a
							// small level cell is added to the description once alpha reaches 0.3.
							// It sits at x 132, or at x 147 for 22.
							if ( at >= 0.3f ) {
								if ( achiev == 2 )
									adjustX = 122;
								else if ( achiev == 7 )
									adjustX = 122;
								else if ( achiev == 12 )
									adjustX = 122;
								else if ( achiev == 17 )
									adjustX = 122;
								else if ( achiev == 22 )
									adjustX = 137;
							}
							if ( adjustX != 0 )
								GUI.DrawTextureWithTexCoords ( new Rect(adjustX+10,-54+ay,40,80), TexLevels, new Rect ( 0.25f,0.0625f,0.03125f,0.0625f ), true );
						}
						// In forced mode the sound plays on the event where achievTime crosses
						// from negative to 0 or more. For heads 67 to 79, the whole pack column is
						// hidden at that moment, including its sub, status, delete and publish
						// objects.
						if ( achievForce && achievTime < 0 && achievTime + dt >= 0 ) {
							if ( SETTING_Sound ) audioAchiev.Play();
							// Hiding Community Level Pack, so that when unlocking new one, can be seen apeaaring
							if ( achiev >= 67 && achiev <= 79 ) {
								Pack1.renderer.enabled = false;
								Pack2.renderer.enabled = false;
								Pack3.renderer.enabled = false;
								Pack4.renderer.enabled = false;
								Pack5.renderer.enabled = false;
								Pack1sub.renderer.enabled = false;
								Pack2sub.renderer.enabled = false;
								Pack3sub.renderer.enabled = false;
								Pack4sub.renderer.enabled = false;
								Pack5sub.renderer.enabled = false;
								Pack1status.renderer.enabled = false;
								Pack2status.renderer.enabled = false;
								Pack3status.renderer.enabled = false;
								Pack4status.renderer.enabled = false;
								Pack5status.renderer.enabled = false;
								PackDelete1.renderer.enabled = false;
								PackDelete2.renderer.enabled = false;
								PackDelete3.renderer.enabled = false;
								PackDelete4.renderer.enabled = false;
								PackDelete5.renderer.enabled = false;
								PackPublish1.renderer.enabled = false;
								PackPublish2.renderer.enabled = false;
								PackPublish3.renderer.enabled = false;
								PackPublish4.renderer.enabled = false;
								PackPublish5.renderer.enabled = false;
							}
						}
						// Increasing time
						achievTime += dt;
						// Changing achievement
						if ( achievTime >= 7.2f ) {
							// Moving all acievements in queue up
							for ( int i=0; i<displayAchieves.Length-1; i++ ) 
								displayAchieves[i] = displayAchieves[i+1];
							// And force last one to be unavailable
							displayAchieves[displayAchieves.Length-1] = -1;
							// After 7.2 s the queue shifts left by one, the last slot becomes -1
							// and the count drops. When the queue empties, the popup is hidden, a
							// forced display on the pack screen ends with SetPacks, and OnGUI
							// returns. The finish caption and tutorial below are then skipped for
							// this event.
							achievCount--;
							achievTime = 0;
							// Hiding achievement if there is nothing to display anymore
							if ( achievCount <= 0 ) {
								achievCount = 0;
								Achiev.renderer.enabled = false;
								if ( achievForce && MODE == MODE_PACK_SELECT )
									SetPacks ();
								achievForce = false;
								return;
							}
						}
					}
				}
				// Show caption 'finished for level finishing
				if ( moding > 0f  && MODE == MODE_FINISHED )
				{
					// The finish caption sits at fy -400 once moding is past 1. While moding rises
					// from 0 to 1 it slides from -4000 to -400, for example to -2200 at 0.5.
					float fy = -400;
					if ( moding <= 1 )
						fy = Mathf.Lerp ( -400f, -4000f, 1f-moding );
					// Using just moving backward and RaisingScreenUp animation
					TitleBack.renderer.enabled = true;
					// TitleBack follows the caption in world units, one per 100 GUI units: fy -400
					// puts it at y 10.9 and fy -2200 at y 28.9.
					TitleBack.transform.position = new Vector3 ( 0,(-fy/100)-4f+10.9f,TitleBack.transform.position.z );
					GUI.skin = skinHugeCentered;
					skinHugeCentered.label.normal.textColor = new Color ( 0,0,0,0.15f );
					// The caption uses a seven-layer shadow at 15% alpha.
					for ( int i=7; i>0; i-- )
						GUI.Label ( new Rect(-600+i,-100+i+fy,1200,80), textFinished );
					skinHugeCentered.label.normal.textColor = new Color ( 0.91015625f,0.55078125f,0f,1f );
					GUI.Label ( new Rect(-600,-100+fy,1200,80), textFinished );
				}
			}
		}

		// Displaying hand tutorial in black background fullscreen
		if ( (MODE == MODE_GAME && tutorial > 0 && !DIALOG) || (MODE == MODE_PAUSE && tutorial == 3 && !DIALOG) ) {
			// Show tutorial, if level to be shown for default X,Y
			Hand.renderer.enabled = false;
			// Both hand objects are hidden at the start of each event and re-enabled only by the
			// phase that applies. tutorialTime runs 1.2 times faster than real time. In play, the
			// first touch ends tutorials 1 and 2 by setting tutorial to 0; tutorial 3 ignores
			// touches.
			HandTouch.renderer.enabled = false;
			tutorialTime += dt * 1.2f;
			if ( TotalTouches > 0 && tutorial != 3 )
				tutorial = 0;
			// Available after 0.5 second delay, firstly appear 2 seconds with start coords, and than moved to target coords for 3.5 seconds
			if ( tutorial == 1 || tutorial == 2 || tutorial == 3 ) {
				// adtime is the moment of the simulated touch and endtime the loop length. They
				// are 7 and 10 for tutorial 1, 8 and 13.2 for tutorial 2, and for tutorial 3
				// either 21 and 24 in play or 5 and 8 on the pause screen.
				float adtime = 7;
				float endtime = 10;
				if ( tutorial == 2 ) {
					adtime = 8;
					endtime = 13.2f;
				} else if ( tutorial == 3 ) {
					// Move pipe + twice move pipe with ball + add sphere around ball
					if ( MODE == MODE_GAME ) {
						adtime = 21;
						endtime = 24;
					} else {
						adtime = 5;
						endtime = 8;
					}
				}
				// Touching animation hand
				if ( tutorialTime >= adtime && tutorialTime <= adtime+1.2f ) {
					// From adtime, HandTouch plays eight frames over 1.2 s, one every 0.15 s, with
					// the x offset stepping by 0.125 per frame; at adtime+0.5 the offset is 0.375.
					// It is placed at a fixed offset from Hand.
					float shx = 0;
					if ( tutorialTime >= adtime+1.05f ) {
						shx = 0.875f;
					} else if ( tutorialTime >= adtime+0.9f ) {
						shx = 0.75f;
					} else if ( tutorialTime >= adtime+0.75f ) {
						shx = 0.625f;
					} else if ( tutorialTime >= adtime+0.6f ) {
						shx = 0.5f;
					} else if ( tutorialTime >= adtime+0.45f ) {
						shx = 0.375f;
					} else if ( tutorialTime >= adtime+0.3f ) {
						shx = 0.25f;
					} else if ( tutorialTime >= adtime+0.15f ) {
						shx = 0.125f;
					}
					HandTouch.renderer.material.SetTextureOffset ( "_MainTex", new Vector2 ( shx, 0.5f ) );
					HandTouch.transform.position = new Vector3 ( Hand.transform.position.x-3.39871f, Hand.transform.position.y+1.06325f, HandTouch.transform.localPosition.z );
					HandTouch.renderer.enabled = true;
				}
				// Phases around adtime: the hand moves from adtime-2 to adtime-0.5 and holds until
				// adtime. It shows the touch pose from adtime to adtime+1, then holds again until
				// adtime+3, with the alpha falling to 0 in the last second.
				if ( tutorialTime >= adtime-2f && tutorialTime < adtime-0.5f ) {
					// Move animation
					float tim = (tutorialTime-(adtime-2f))/1.5f;
					// The move maps its 1.5 s window to tim 0..1 and shifts the hand 3 units left
					// and 3 up. Before tutorialTime 6 the alpha equals the time since the window
					// began, so with adtime 7 the hand fades in between 5 and 6. With adtime 8 or
					// 21 the window starts at or after 6, so the alpha stays 1.
					float yAlpha = 1f;
					if ( tutorialTime < 6 ) yAlpha = tutorialTime-(adtime-2f);
					Color c = new Color ( 1,1,1,yAlpha );
					Hand.renderer.material.SetColor ( "_Color", c );
					Hand.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0.5f,0.375f) );
					// Different movement for spheres
					if ( tutorial == 3 ) {
						if ( MODE == MODE_GAME ) {
							Hand.transform.position = new Vector3 ( Mathf.Lerp ( 6.4f, 3.4f, tim ), Mathf.Lerp ( 12.89926f, 15.89926f, tim ), Hand.transform.localPosition.z );
						} else {
							Hand.transform.position = new Vector3 ( Mathf.Lerp ( 13f, 10f, tim ), Mathf.Lerp ( -3f, 0f, tim ), Hand.transform.localPosition.z );
						}
					// Different for all the others
					} else {
						Hand.transform.position = new Vector3 ( Mathf.Lerp ( 4.5f, 1.5f, tim ), Mathf.Lerp ( -9.9f, -6.9f, tim ), Hand.transform.localPosition.z );
					}
					Hand.renderer.enabled = true;
				} else if ( (tutorialTime >= adtime-0.5f && tutorialTime < adtime) || (tutorialTime >= adtime+1f && tutorialTime < adtime+3f) ) {
					// Stay animation
					float yAlpha = 1f;
					// In the second hold, from adtime+2 the alpha is adtime+3 minus the time, for
					// example 0.5 at adtime+2.5.
					if ( tutorialTime >= adtime+2 ) yAlpha = adtime+3-tutorialTime;
					Color c = new Color ( 1,1,1,yAlpha );
					Hand.renderer.material.SetColor ( "_Color", c );
					Hand.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0.5f,0.375f) );
					// Different location for 3rd level where whole gamefield is moving
					if ( tutorial == 3 ) {
						if ( MODE == MODE_GAME ) {
							Hand.transform.position = new Vector3 ( 3.4f, 15.89926f, Hand.transform.localPosition.z );
						} else {
							Hand.transform.position = new Vector3 ( 10f, 0f, Hand.transform.localPosition.z );
						}
					// Normal position for others
					} else {
						Hand.transform.position = new Vector3 ( 1.5f, -6.9f, Hand.transform.localPosition.z );
					}
					Hand.renderer.enabled = true;
				} else if ( tutorialTime >= adtime && tutorialTime < adtime+1f ) {
					// Touching positions
					float yAlpha = 1f;
					Color c = new Color ( 1,1,1,yAlpha );
					Hand.renderer.material.SetColor ( "_Color", c );
					// The touch pose uses another atlas row for the hand, at full alpha and at the
					// held position.
					Hand.renderer.material.SetTextureOffset ( "_MainTex", new Vector2(0.5f,0.25f) );
					// Different location for 3rd level where whole gamefield is moving
					if ( tutorial == 3 ) {
						if ( MODE == MODE_GAME ) {
							Hand.transform.position = new Vector3 ( 3.4f, 15.89926f, Hand.transform.localPosition.z );
						} else {
							Hand.transform.position = new Vector3 ( 10f, 0f, Hand.transform.localPosition.z );
						}
					// Normal position for others
					} else {
						Hand.transform.position = new Vector3 ( 1.5f, -6.9f, Hand.transform.localPosition.z );
					}
					Hand.renderer.enabled = true;
				}
				// Reset timer
				if ( tutorialTime >= endtime ) {
					// The loop restarts at 0, except for tutorial 3 in play, which restarts at 11,
					// so the next touch comes 10 time units later instead of 21.
					tutorialTime = 0;
					if ( adtime == 21 )
						tutorialTime = 11;
				}
			}
		} else {
			// Outside the tutorial conditions both hand objects are hidden once; the enabled check
			// avoids repeating it on every event.
			if ( Hand.renderer.enabled ) {
				Hand.renderer.enabled = false;
				HandTouch.renderer.enabled = false;
			}
		}
	}
}
