/*
 * Handles clicks on the game's UI buttons, choosing what to do from the clicked GameObject's name.
 * Menu buttons toggle music and sound, switch the achievement sub-views, page through
 * achievements, packs and search results, and open dialogs or the pack-name form. Editor tools
 * read and write the shared levelEditor grid at the selected tile (TileSelectedX, TileSelectedY):
 * layer 0 holds floor codes, layer 1 object codes and layer 2 the autorun value. Most tool edits
 * then go through ReloadLevel, which serializes the grid, pushes the string onto the UndoRedo
 * history when it differs from the current entry, and rebuilds the level from it.
 * GetLevelEditorTile and GetLevelEditorObject read the grid with a bounds check and return -1 off
 * the board.
 */
using UnityEngine;
using System;

public partial class Game: MonoBehaviour {

	/// <summary>
	/// Works in two passes over button.name: the first chain covers settings, achievements, paging,
	/// dialogs and the name form, and several of its branches return early. The second manages the
	/// ButtonSelected selection and runs the editor tools. A name that matches nothing passes
	/// through both chains without changes.
	/// </summary>
	public static void ButtonClicked(GameObject button) {
		
		// Set first so it is in place even for branches that return early.
		ignoreTouching = true;
		// Fetched for every button, because branches call AnimateClick or SetStatus on it; a
		// button routed here is expected to carry a Button component.
		Button b = button.GetComponent<Button> ();

		// The music toggle starts or stops audioMenu directly, then refreshes button visuals and
		// saves the setting. The return skips the selection logic below.
		if (button.name == "ButtonMusic") {
				if (SETTING_Music) {
						SETTING_Music = false;
						audioMenu.Stop ();
				} else {
						SETTING_Music = true;
						audioMenu.Play ();
				}
				SetButtons ();
				SaveSettingsAndStats ();
				return;
		} else if (button.name == "ButtonSound") {
				// The click sound plays only when sound has just been switched on, so switching it
				// off is silent.
				SETTING_Sound = !SETTING_Sound;
				if (SETTING_Sound) {
						button.audio.Play ();
				}
				SetButtons ();
				SaveSettingsAndStats ();
				return;
		}

		// The result depends on the mode. From the menu this opens the achievements view. Inside
		// it, a press first closes an open Stats or Topchart sub-view, and only a press with none
		// open starts leaving.
		if (button.name == "ButtonAchievs") { 

						if(MODE==MODE_MENU){
								if (SETTING_Sound) {
										button.audio.Play ();
								}
								b.AnimateClick ();
								// Only z changes: the achievements button moves to z = 5 and the
								// circle panel to z = 30, with x and y kept.
								buttonAchievs.transform.position=new Vector3(buttonAchievs.transform.position.x,
														buttonAchievs.transform.position.y, 5f);
								panelCircle.transform.position=new Vector3(panelCircle.transform.position.x,
														panelCircle.transform.position.y, 30f);
								// Entering uses ModeSetting 3 with moding 1.0 together with
								// SetViewMode. The leaving branch below uses ModeSetting 4 and
								// calls no SetViewMode.
								ModeSetting=3;
								moding=1.0f;
								SetViewMode(MODE_ACHIEVS);
								return;
								
						} else if(MODE==MODE_ACHIEVS){
								// When a sub-view is open, both flags are cleared and both
								// sub-view buttons go back to status 0. There is no return here,
								// so flow continues into the selection logic.
								if( MODE_ACHIEVS_Stats || MODE_ACHIEVS_Topchart ){
										if (SETTING_Sound) {
												button.audio.Play ();
										}
										b.AnimateClick ();										
										MODE_ACHIEVS_Stats = false;
										MODE_ACHIEVS_Topchart = false;										
										GameObject obj=GameObject.Find("ButtonTopchart");
										Button btn=obj.GetComponent<Button>();
										btn.SetStatus(00);											
										obj=GameObject.Find("ButtonStats");
										btn=obj.GetComponent<Button>();
										btn.SetStatus(00);	

								} else {
										if (SETTING_Sound) {
												button.audio.Play ();
										}
										b.AnimateClick ();
										ModeSetting=4;
										moding=1.0f;
										SetButtons ();
										return;										
								}
								
						}
						
		} else if (button.name == "ButtonStats") {
				// Stats and Topchart exclude each other: toggling one forces the other flag off
				// and resets its button to status 0.
				MODE_ACHIEVS_Stats=!MODE_ACHIEVS_Stats;
				if(MODE_ACHIEVS_Stats){ b.SetStatus(01); } else { b.SetStatus(00); }
				MODE_ACHIEVS_Topchart = false;										
				GameObject obj=GameObject.Find("ButtonTopchart");
				Button btn=obj.GetComponent<Button>();
				btn.SetStatus(00);												
				
		} else if (button.name == "ButtonTopchart") {
				MODE_ACHIEVS_Topchart=!MODE_ACHIEVS_Topchart;
				// TOPCHARTING is raised only when the top chart is switched on; switching it off
				// leaves TOPCHARTING as it was.
				if(MODE_ACHIEVS_Topchart){ b.SetStatus(01); TOPCHARTING=true; } else { b.SetStatus(00); }
				MODE_ACHIEVS_Stats = false;										
				GameObject obj=GameObject.Find("ButtonStats");
				Button btn=obj.GetComponent<Button>();
				btn.SetStatus(00);												
				


		} else if (button.name == "ButtonRight") { 
				// Advances the page of whichever list is showing and wraps past the last page back
				// to 1. For example, with packOrigPages = 3, page 3 becomes page 1. Each pack tab
				// (1 to 3) keeps its own counter, and SetPacks or SetSearch redraws the list; for
				// achievements only the counter changes here.
				if (SETTING_Sound) {
						button.audio.Play ();
				}
				b.AnimateClick ();
				if (MODE == MODE_ACHIEVS) {
						if((++achievPage)>achievPages){
								achievPage=1;
						}
				} else if (MODE == MODE_PACK_SELECT && PackTab==1) {
						if((++packOrigPage)>packOrigPages){
								packOrigPage=1;
						}
						SetPacks ();
				} else if(MODE==MODE_PACK_SELECT && PackTab==2){
						if((++packCommunityPage)>packCommunityPages){
								packCommunityPage=1;
						}
						SetPacks ();
				} else if(MODE==MODE_PACK_SELECT && PackTab==3){
						if((++packEditorPage)>packEditorPages){
								packEditorPage=1;
						}
						SetPacks ();						
				} else if(MODE==MODE_PACK_SEARCH){
						if((++searchPage)>searchPages){
								searchPage=1;
						}
						SetSearch ();
				}
				
		} else if (button.name == "ButtonLeft") { 
				// Mirror of ButtonRight: stepping below 1 wraps to the last page, so page 1 of 3
				// becomes page 3.
				if (SETTING_Sound) {
						button.audio.Play ();
				}
				b.AnimateClick ();
				if (MODE == MODE_ACHIEVS) {
						if((--achievPage)<1){
								achievPage=achievPages;
						}
				} else if (MODE == MODE_PACK_SELECT && PackTab==1) {
						if((--packOrigPage)<1){
								packOrigPage=packOrigPages;
						}
						SetPacks ();
				} else if(MODE==MODE_PACK_SELECT && PackTab==2){
						if((--packCommunityPage)<1){
								packCommunityPage=packCommunityPages;
						}
						SetPacks ();
				} else if(MODE==MODE_PACK_SELECT && PackTab==3){
						if((--packEditorPage)<1){
								packEditorPage=packEditorPages;
						}
						SetPacks ();						
				} else if(MODE==MODE_PACK_SEARCH){
						if((--searchPage)<1){
								searchPage=searchPages;
						}
						SetSearch ();
				} 
				
		} else if (button.name == "ButtonBackMenu") {	
				// Back-to-menu and reload only animate the button and open dialog 2 or 3; nothing
				// is reset in this branch.
				b.AnimateClickVertical ();
				ShowDialog (2); 
		} else if (button.name == "ButtonReload") {
				b.AnimateClickVertical ();
				ShowDialog (3);
		} else if( button.name == "ButtonPackname") {
				// Enables the dialog block, the OK button and the colliders of the four Form
				// objects, then fills Name1 and Name2 from packNameSel.
				b.AnimateClick();
				DialogBlock.renderer.enabled=true;
				DialogBlock.collider.enabled=true;
				DialogOK.renderer.enabled=true;
				DialogOK.collider.enabled=true;
				DialogOK.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.75f,0.25f));
				Form1L.collider.enabled=true;
				Form2L.collider.enabled=true;
				Form1R.collider.enabled=true;
				Form2R.collider.enabled=true;

				// Name1 starts as the whole name, then the split takes the first two
				// space-separated words, so "Desert Run" gives "Desert" and "Run" and any third
				// word is ignored. With a one-word name, tokens[1] throws and the catch swallows
				// it. By then Name1 already holds that trimmed word, and Name2 keeps its previous
				// value.
				Name1=packNameSel;
				try{
						string[] tokens=packNameSel.Split(' ');
						Name1=tokens[0].Trim();
						Name2=tokens[1].Trim();
				}catch{}
				NAMEFORM=true;
		}

		/////////////////////////////////////////////////////////

		if ((button == ButtonSelected) && (button.name != "ButtonPlay") 
						&& (button.name != "ButtonBlock") && (button.name != "ButtonRotate") && (button.name != "ButtonSize") && (button.name != "ButtonAutorun")) {
				//deselect
				ButtonSelected = null;				

		} else if (button.name == "ButtonSelect") {
				// Clicking the already selected button again, or clicking ButtonSelect, clears
				// ButtonSelected. Play, Block, Rotate, Size and Autorun are left out of the
				// re-click rule so they always reach their handlers. A deselecting re-click skips
				// every tool handler below.
				ButtonSelected = null;
		
		} else {
				// Only these palette buttons become the current selection. The same names are
				// matched again further down to set their status and clear the tile selection.
				if (button.name == "ButtonFloor" || button.name == "ButtonActive" || button.name == "ButtonBugs" || button.name == "ButtonScene" ||
						button.name == "ButtonSceneWall" || button.name == "ButtonScenePalm" || button.name == "ButtonSceneVase" ||
						button.name == "ButtonBug1" || button.name == "ButtonBug2" || button.name == "ButtonBug3" ||
						button.name == "ButtonActiveFinish" || button.name == "ButtonActiveHole" || button.name == "ButtonActiveRuins" ||
						button.name == "ButtonActiveGate" || button.name == "ButtonActiveTurn" || button.name == "ButtonActiveBall" ||
						button.name == "ButtonActiveDiamond"
				) {
						ButtonSelected = button;
				}

				if (button.name == "ButtonPlay") {
						if (MODE == MODE_EDITOR) {
								// Before preview, the level needs at least one Finish-tagged
								// object and between 1 and 6 Bug-tagged objects. Each failure sets
								// the caption and text, shows dialog 5 and returns before the mode
								// changes.
								GameObject[] FC = GameObject.FindGameObjectsWithTag ("Finish");
								if (FC.Length == 0) {
										DialogCaption = "Level Error";
										DialogText = "Place at least 1 Finish tile!";
										ShowDialog (5);
										return;
								}
								FC = GameObject.FindGameObjectsWithTag ("Bug");
								if (FC.Length == 0) {
										DialogCaption = "Level Error";
										DialogText = "Place at least 1 Scarab!";
										ShowDialog (5);
										return;
								}
								FC = GameObject.FindGameObjectsWithTag ("Bug");
								if (FC.Length > 6) {
										DialogCaption = "Level Error";
										DialogText = "Too many Scarabs, allowed maximum is 6!";
										ShowDialog (5);
										return;
								}

								// Entering preview marks the button active, drops the tile
								// selection (-1 means none) and starts the game track and audio.
								b.SetStatus (01);
								TileSelectedX = -1;
								SetViewMode (MODE_PREVIEW);
								PlayNextTrack ();
								PlayGameAudio ();

					} else {
								// Returning to the editor stops the ambient track, then
								// recursively clicks ButtonSelect, which clears ButtonSelected
								// through the branch above.
								b.SetStatus (00);
								TileSelectedX = -1;
								SetViewMode (MODE_EDITOR);
								if (audioGameAmbient.isPlaying) {
										audioGameAmbient.Stop ();
								}
								GameObject b2 = GameObject.Find ("ButtonSelect");
								ButtonClicked (b2);
					}
					// In both directions the Play button's renderer is hidden, and the level makes
					// a round trip through its string form to rebuild the board for the new mode.
					button.renderer.enabled = false;
					String str = SaveLevelToString ();
					LoadLevelFromString (str);
					return;

		} else if (button.name == "ButtonExit") {
				// On exit, a status digit for this level is first written into field 3 of the
				// editor pack at index levSel-1. It is "4" when the serialized level equals the
				// fixed string compared here; otherwise it is "5" when levelStars[0] is 0 and "6"
				// when it is not.
				String dt = SaveLevelToString ();
				if (dt == "#ST11#AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA#") {
						SETTING_Editor_Packs [packSel-1, 3] = SetSettingValue (SETTING_Editor_Packs [packSel-1, 3], levSel-1, "4").Trim ();

				} else if (levelStars [0] == 0) {
						SETTING_Editor_Packs [packSel-1, 3] = SetSettingValue (SETTING_Editor_Packs [packSel-1, 3], levSel-1, "5").Trim ();
				} else {
						SETTING_Editor_Packs [packSel-1, 3] = SetSettingValue (SETTING_Editor_Packs [packSel-1, 3], levSel-1, "6").Trim ();
				}
				//save level to session   =>	 packSel  levSel

				string[] tokens = SETTING_Editor_Packs [packSel-1, 2].Split ('|');
				// Field 2 holds the pack's levels as '|'-separated strings. The loops copy the
				// entries around index levSel-1 and put dt in its slot, rebuilding 10 entries that
				// each end in '|'. For example, levSel = 3 keeps tokens 0 and 1, writes dt, then
				// copies tokens 3 to 9.
				string save = string.Empty;
				for (int i = 0; i < (levSel-1); i++) {
						save = save + tokens [i] + "|";
				}
				save = save + dt + "|";
				for (int i = levSel; i < 10; i++) {
						save = save + tokens [i] + "|";
				}
				SETTING_Editor_Packs [packSel-1, 2] = save;

				////////// CLEAN INSTANCE AND RETURN BACK TO SELECT
				ResetLevel ();
				// After the pack is updated, the editor instance is reset and both history indexes
				// are cleared. ModeSetting 7 is then set with a small moding value, and the
				// settings are saved.
				UndoIndex = -1;
				RedoIndex = -1;
				ButtonSelected = null;
				ModeSetting = 7;
				moding = 0.01f;
				SetButtons ();
				SaveSettingsAndStats ();

		} else if (button.name == "ButtonFloor") {
				// Category buttons only light themselves and clear the tile selection;
				// ButtonSelected was already set above.
				b.SetStatus (01);
				TileSelectedX = -1;
		} else if (button.name == "ButtonActive") {
				b.SetStatus (01);
				TileSelectedX = -1;
		} else if (button.name == "ButtonBugs") {
				b.SetStatus (01);
				TileSelectedX = -1;
		} else if (button.name == "ButtonScene") {
				b.SetStatus (01);
				TileSelectedX = -1;
		} else if (button.name == "ButtonSceneWall" || button.name == "ButtonScenePalm" || button.name == "ButtonSceneVase" ||
						button.name == "ButtonBug1" || button.name == "ButtonBug2" || button.name == "ButtonBug3") {
				// Individual palette items only clear the tile selection here.
				TileSelectedX = -1;

		} else if (button.name == "ButtonDelete") {
				// Removes one layer per click, top layer first. If the tile has an object, the
				// object and its autorun value are both cleared; the floor is cleared only when
				// the object layer is already empty. This expects TileSelectedX and TileSelectedY
				// to point at a tile on the grid.
				if (levelEditor [TileSelectedX, TileSelectedY, 1] != 0) {
						levelEditor [TileSelectedX, TileSelectedY, 2] = 0; 	//autorun
						levelEditor [TileSelectedX, TileSelectedY, 1] = 0;	//object
				} else if (levelEditor [TileSelectedX, TileSelectedY, 0] != 0) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 0;	//floor
				}
				TileSelectedX = -1;
				b.AnimateClick ();
				ReloadLevel ();
				return;

		} else if (button.name == "ButtonUndo") {
				// Steps UndoIndex back one snapshot and loads it directly, without going through
				// ReloadLevel, so no history entry is pushed. RedoIndex is left alone, so it still
				// marks the newest snapshot.
				LoadLevelFromString (UndoRedo [(--UndoIndex)]);
				levelStars [0] = 0;
				SetLevelBackground ();
				TileSelectedX = -1;
				b.AnimateClick ();
				SetViewMode (MODE_EDITOR);
				return;

		} else if (button.name == "ButtonRedo") {
				// Steps UndoIndex forward one snapshot and loads it in the same way as Undo.
				LoadLevelFromString (UndoRedo [(++UndoIndex)]);
				levelStars [0] = 0;
				SetLevelBackground ();
				TileSelectedX = -1;
				b.AnimateClick ();
				SetViewMode (MODE_EDITOR);
				return;

		} else if (button.name == "ButtonBlock") {
				// Toggles the floor code on the selected tile between 41 and 42.
				if (ObjSelected == 41) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 42;
				} else if (ObjSelected == 42) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 41;
				}
				ReloadLevel ();
				return;

		} else if (button.name == "ButtonRotate") {
				// Cycles the selected item to the next code in its group and wraps after the last
				// one. Groups of four are floors 21-24 and 31-34 and objects 101-104, 105-108,
				// 111-114, 115-118, 121-124, 125-128 and 211-214; floors 1-8 and 11-18 and objects
				// 221-228 cycle through eight. For example, 103 goes to 104, then to 101. Floor
				// codes are written to layer 0 and object codes to layer 1; any other code leaves
				// the grid unchanged.
				if (ObjSelected == 31) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 32;
				} else if (ObjSelected == 32) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 33;
				} else if (ObjSelected == 33) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 34;
				} else if (ObjSelected == 34) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 31;

				} else if (ObjSelected == 101) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 102;
				} else if (ObjSelected == 102) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 103;
				} else if (ObjSelected == 103) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 104;
				} else if (ObjSelected == 104) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 101;

				} else if (ObjSelected == 105) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 106;
				} else if (ObjSelected == 106) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 107;
				} else if (ObjSelected == 107) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 108;
				} else if (ObjSelected == 108) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 105;

				} else if (ObjSelected == 111) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 112;
				} else if (ObjSelected == 112) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 113;
				} else if (ObjSelected == 113) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 114;
				} else if (ObjSelected == 114) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 111;

				} else if (ObjSelected == 115) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 116;
				} else if (ObjSelected == 116) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 117;
				} else if (ObjSelected == 117) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 118;
				} else if (ObjSelected == 118) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 115;

				} else if (ObjSelected == 121) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 122;
				} else if (ObjSelected == 122) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 123;
				} else if (ObjSelected == 123) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 124;
				} else if (ObjSelected == 124) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 121;

				} else if (ObjSelected == 125) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 126;
				} else if (ObjSelected == 126) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 127;
				} else if (ObjSelected == 127) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 128;
				} else if (ObjSelected == 128) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 125;



				} else if (ObjSelected == 1) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 2;
				} else if (ObjSelected == 2) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 3;
				} else if (ObjSelected == 3) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 4;
				} else if (ObjSelected == 4) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 5;

				} else if (ObjSelected == 5) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 6;
				} else if (ObjSelected == 6) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 7;
				} else if (ObjSelected == 7) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 8;
				} else if (ObjSelected == 8) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 1;

				} else if (ObjSelected == 11) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 12;
				} else if (ObjSelected == 12) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 13;
				} else if (ObjSelected == 13) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 14;
				} else if (ObjSelected == 14) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 15;

				} else if (ObjSelected == 15) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 16;
				} else if (ObjSelected == 16) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 17;
				} else if (ObjSelected == 17) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 18;
				} else if (ObjSelected == 18) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 11;



				} else if (ObjSelected == 21) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 22;
				} else if (ObjSelected == 22) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 23;
				} else if (ObjSelected == 23) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 24;
				} else if (ObjSelected == 24) {
						levelEditor [TileSelectedX, TileSelectedY, 0] = 21;

				} else if (ObjSelected == 211) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 212;
				} else if (ObjSelected == 212) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 213;
				} else if (ObjSelected == 213) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 214;
				} else if (ObjSelected == 214) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 211;

				} else if (ObjSelected == 221) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 222;
				} else if (ObjSelected == 222) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 223;
				} else if (ObjSelected == 223) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 224;
				} else if (ObjSelected == 224) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 225;
				} else if (ObjSelected == 225) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 226;
				} else if (ObjSelected == 226) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 227;
				} else if (ObjSelected == 227) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 228;
				} else if (ObjSelected == 228) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 221;
				}
				// ReloadLevel adds an undo entry only when the serialized level has actually
				// changed.
				b.AnimateClick ();
				ReloadLevel ();
				return;

		} else if (button.name == "ButtonSize") {
				// Swaps between paired object ranges by adding or subtracting 4, which keeps the
				// rotate step within the group. The pairs are 101-104 with 105-108, 111-114 with
				// 115-118, and 121-124 with 125-128. For example, 102 becomes 106, and 106 becomes
				// 102.
				if (ObjSelected == 101) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 105;
				} else if (ObjSelected == 102) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 106;
				} else if (ObjSelected == 103) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 107;
				} else if (ObjSelected == 104) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 108;



				} else if (ObjSelected == 105) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 101;
				} else if (ObjSelected == 106) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 102;
				} else if (ObjSelected == 107) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 103;
				} else if (ObjSelected == 108) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 104;

				} else if (ObjSelected == 111) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 115;
				} else if (ObjSelected == 112) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 116;
				} else if (ObjSelected == 113) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 117;
				} else if (ObjSelected == 114) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 118;



				} else if (ObjSelected == 115) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 111;
				} else if (ObjSelected == 116) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 112;
				} else if (ObjSelected == 117) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 113;
				} else if (ObjSelected == 118) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 114;

				} else if (ObjSelected == 121) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 125;
				} else if (ObjSelected == 122) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 126;
				} else if (ObjSelected == 123) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 127;
				} else if (ObjSelected == 124) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 128;



				} else if (ObjSelected == 125) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 121;
				} else if (ObjSelected == 126) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 122;
				} else if (ObjSelected == 127) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 123;
				} else if (ObjSelected == 128) {
						levelEditor [TileSelectedX, TileSelectedY, 1] = 124;

				}
				b.AnimateClick ();
				ReloadLevel ();
				return;

		} else if (button.name == "ButtonAutorun") {
				// Cycles ObjParam through 0, 2, 10 and 20, then back to the start. When the tile's
				// object code is 121 or above, the wrap skips 0 and lands on 2; any other ObjParam
				// value is written unchanged. The result goes to layer 2 of the selected tile.
				if (ObjParam == 0) {
						ObjParam = 2;
				} else if (ObjParam == 2) {
						ObjParam = 10;
				} else if (ObjParam == 10) {
						ObjParam = 20;
				} else if (ObjParam == 20) {
						ObjParam = 0;
						if (levelEditor [TileSelectedX, TileSelectedY, 1] >= 121) {
								ObjParam = 2;
						}
				}
				levelEditor [TileSelectedX, TileSelectedY, 2] = ObjParam;
				// Only 0 and 2 go through ReloadLevel and return. Values 10 and 20 are stored in
				// the grid with no reload or undo entry, and the method carries on.
				if (ObjParam == 0 || ObjParam == 2) {
						ReloadLevel ();
						return;
				}
		}
	}

				// Refreshes button visuals for the paths that reach this point without returning.
				SetButtons ();
	}

	///////////////////////////////// OTHERS ///////////////////////

	public static int GetLevelEditorTile(int x, int y) {
		// Returns -1 for any coordinate outside BOARD_W by BOARD_H, for example x = -1 or x =
		// BOARD_W; otherwise returns the floor layer.
		if (x < 0 || x >= BOARD_W || y < 0 || y >= BOARD_H) return -1;
		return levelEditor [x, y, 0];
	}

	/// <summary>
	/// Uses the same bounds rule as GetLevelEditorTile but reads the object layer.
	/// </summary>
	public static int GetLevelEditorObject(int x, int y) {
		if (x < 0 || x >= BOARD_W || y < 0 || y >= BOARD_H) return -1;
		return levelEditor [x, y, 1];		
	}

	/// UNDO SAVES UP TO UNDO_SIZE LEVELS

	private static void ReloadLevel() {
				// Serializes the current grid and compares it with the snapshot at UndoIndex; only
				// a different string is pushed.
				string str = SaveLevelToString ();
				bool dif = false;
				if (UndoRedo [UndoIndex]!= str) {
						UndoIndex++;
						dif=true;
						// When the push runs past the end of the buffer, the oldest entry is
						// dropped by shifting every slot left by one, and the new entry takes the
						// last slot. For example, with UNDO_SIZE = 20 and UndoIndex reaching 20,
						// entries 1-19 move to slots 0-18 and UndoIndex falls back to 19.
						while (UndoIndex >= UNDO_SIZE) {
								UndoIndex--;
								for (int i=0; i<(UNDO_SIZE-1); i++) {
										UndoRedo [i] = UndoRedo [i + 1];
								}
						}		
						// A new edit makes the new entry the top of the history, so redo steps
						// beyond it are discarded.
						RedoIndex = UndoIndex;
						UndoRedo [UndoIndex] = str;
				}
				// The level is rebuilt from the string in every case, so the board matches the
				// grid even when no entry was added.
				LoadLevelFromString (str);
				// levelStars[0] is cleared only after a real change, so an edit that changes
				// nothing keeps it.
				if(dif) levelStars [0] = 0;
				SetLevelBackground ();
				SetViewMode (MODE_EDITOR);
		}

}
