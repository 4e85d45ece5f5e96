/*
 * Runs once per frame on the Game component and drives its timers, music crossfades, play-minute
 * counting, debug keys, the Escape/back key and the panel open/close animation held in the signed
 * `pausing` value. Screen transitions share two fields: `ModeSetting` selects which transition is
 * running, and `moding` counts down from its start value at 1.5 per second. While `moding` is
 * above zero, each branch interpolates UI positions and alphas from it. On the frame it reaches
 * zero, a second chain commits the new view mode, may chain another transition by setting both
 * fields and returning, or otherwise clears `ModeSetting` to 0. Any early return skips every later
 * step for that frame, including the `changeMode` countdown at the end.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic; using System; using System.IO; using System.Text; using com.soomla.unity; public partial class Game : MonoBehaviour { void Update() {
// debugTime measures seconds since the last debug action; each debug key needs at least 0.3 s, so
// a held key repeats about three times a second at most.
debugTime += Time.deltaTime;
// The three hier clocks run 1.2 times faster than real time, so the 4-second picks below happen
// about every 3.33 real seconds and the 8-second pick about every 6.67.
hierTime += Time.deltaTime*1.2f;
hierOppTime += Time.deltaTime*1.2f;
hierRndTime += Time.deltaTime*1.2f;
// A back press sets backTimeout to 0.5, and once it has fallen to 0 or below the pending backCount
// is cleared after the Escape handling.
backTimeout -= Time.deltaTime;
// The clamp keeps the value bounded at -1 while no back presses arrive.
if(backTimeout<-1f) { backTimeout = -1f; }
// inappTimeout is both a flag and a counter: 0 means idle, and any positive value keeps counting
// up in seconds.
if(inappTimeout>0f) {
inappTimeout += Time.deltaTime;
// After 20 s the counter returns to 0, which stops it, and unless INAPP_COMMUNITY is set the store
// is opened, asked to restore transactions and closed, in that order.
if(inappTimeout>=20f) { inappTimeout = 0f; if(!INAPP_COMMUNITY) { StoreController.StoreOpening(); StoreController.RestoreTransactions(); StoreController.StoreClosing(); } }
}
// Subtracting 4 instead of zeroing keeps the leftover time, so a long frame does not shift later
// picks; the previous value moves to hierNumber1 before the new one is stored.
if(hierTime>=4f) { hierTime -= 4f; int random = 0;
	// Rejection sampling: integer Random.Range excludes its upper bound, so this draws 0..7 until
	// hierNumberAvailable accepts one, and the loop only ends on an accepted value.
	while(true) { random = UnityEngine.Random.Range(0,8); if(hierNumberAvailable(random)) { break; } }
	hierNumber1 = hierNumber; hierNumber = random; }
if(hierOppTime>=4f) { hierOppTime -= 4f; int random = 0;
	// Same scheme on 10..17 for the opponent number.
	while(true) { random = UnityEngine.Random.Range(10,18); if(hierNumberAvailable(random)) { break; } }
	hierOppNumber1 = hierOppNumber; hierOppNumber = random; }
if(hierRndTime>=8f) { hierRndTime -= 8f; int random = 0;
	// Draws 0..17 and throws away 8 and 9, so this pick comes from the union of the two ranges
	// above, every 8 clock seconds.
	while(true) { random = UnityEngine.Random.Range(0,18); if((random>=0&&random<=7)||(random>=10&&random<=17)) { if(hierNumberAvailable(random)) { break; } } }
	hierRndNumber1 = hierRndNumber; hierRndNumber = random; }
// MUSIC DYNAMICS
if(ModeSetting==999|| MODE==MODE_PREGAME|| MODE==MODE_GAME|| MODE==MODE_PREVIEW|| MODE==MODE_EDITOR) {
// Menu Music long fade out
float volume = audioMenu.volume; if(ModeSetting==999) { volume -= 1.1f*Time.deltaTime; } else { volume -= 0.5f*Time.deltaTime; } if(volume<0f) { volume = 0f; } audioMenu.volume = volume;
// While entering gameplay modes the menu music fades at 0.5 per second, or 1.1 when quitting
// (ModeSetting 999), so from 0.8 it takes 1.6 s or about 0.73 s; at 0 it is stopped so the menu
// branch can Play it again later.
if(volume>0.0f) { } else { if(audioMenu.isPlaying) { audioMenu.Stop(); } }
// Game Ambient Music and Soundtracks start fade in
volume = audioGameAmbient.volume; volume += 0.8f*Time.deltaTime; if(volume>0.7f) { volume = 0.7f; } audioGameAmbient.volume = volume;
// Ambient rises 0.8 per second up to 0.7, under a second from silence, and every soundtrack copies
// that value so all tracks stay level with the ambient.
audioGameTrack0.volume = volume; audioGameTrack1.volume = volume; audioGameTrack2.volume = volume;
} else if(MODE==MODE_PAUSE|| MODE==MODE_EDITOR|| MODE==MODE_FINISHED|| achievCount>0) {
// This is during pause or finish. Music ambient both fade out and reduce to 0.3f volume
float volume = audioGameAmbient.volume; volume -= 0.8f*Time.deltaTime; if(volume<0.3f) { volume = 0.3f; } audioGameAmbient.volume = volume;
// In pause, finish or while achievCount is above 0, volume sinks toward a floor of 0.3 without
// stopping playback; a level already below 0.3 jumps straight up to 0.3.
audioGameTrack0.volume = volume; audioGameTrack1.volume = volume; audioGameTrack2.volume = volume;
} else {
// Here we will turn back menu music to 0.8f volume and let game ambient/track0 decrease volume down to 0f.
// When it get to zero it will stop Audio ambient and soundtracks.
float volume = audioMenu.volume; volume += 1f*Time.deltaTime; if(volume>0.8f) { volume = 0.8f; } audioMenu.volume = volume;
// Menu music restarts only when SETTING_Music is on; its volume is above 0 after the first
// increment, so Play runs on the first frame of this branch.
if(volume>0f) { if(SETTING_Music) { if(!audioMenu.isPlaying) { audioMenu.Play(); } } }
// Music Ambient fade out
volume = audioGameAmbient.volume; volume -= 0.8f*Time.deltaTime; if(volume<0f) { volume = 0f; } audioGameAmbient.volume = volume;
audioGameTrack0.volume = volume; audioGameTrack1.volume = volume; audioGameTrack2.volume = volume;
// The exact comparison with 0 holds because the clamp above sets exactly 0f; all four game sources
// then stop together.
if(volume==0f) { if(audioGameAmbient.isPlaying) { audioGameAmbient.Stop(); } if(audioGameTrack0.isPlaying) { audioGameTrack0.Stop(); } 
	if(audioGameTrack1.isPlaying) { audioGameTrack1.Stop(); } if(audioGameTrack2.isPlaying) { audioGameTrack2.Stop(); } }
}
// The loading indicator spins 200 degrees per second only while its renderer is shown.
if(WWWLoading.renderer.enabled) { WWWLoading.transform.Rotate(0,0,200f*Time.deltaTime); }
// TIME COUNTER -----------------------------
if(TMP_LAST_MINUTE!=System.DateTime.Now.Minute) { TMP_LAST_MINUTE = System.DateTime.Now.Minute; STAT_TOTAL_Minutes++; STAT_LAST_Minutes++; TMP_LAST_SCORE_CHECK_TIME++; }
// SEARCH_DELAY counts down only while SearchStatus is not 1, and it can end slightly below 0
// because it is tested before subtracting.
if(SearchStatus!=1) { if(SEARCH_DELAY>0f) { SEARCH_DELAY -= Time.deltaTime; } }
// ButtonChange is a frame counter that drops by one per frame down to 0.
if(ButtonChange>0) { ButtonChange--; }
// Ignore Touching
if(ignoreTouching) { if(!touching) { ignoreTouching = false; } }
// With no touch active, the drag start data is emptied, so a drag never carries over into the next
// touch.
if(!touching) { if(dragStartLevelData!=string.Empty) { dragStartLevelData = string.Empty; } }
// FIX MODES
if(MODE==MODE_LEVEL_SELECT) {
// In level select with no transition running, the circle panel is snapped back to y 15.7808, the
// end height of transitions 7 and 22.
if(moding==0f) { if(panelCircle.transform.position.y!=15.7808f) { panelCircle.transform.position = new Vector3(0,15.7808f,panelCircle.transform.position.z); } }
}
// Development-only keys: F1 wipes all saved prefs and reloads settings, F fills every unfilled
// Finish, N skips to the next level, Space toggles the debug overlay.
if(DEVELOPMENT) {
if(Input.GetKey(KeyCode.F1)) { if(debugTime>=0.3f) { PlayerPrefs.DeleteAll(); LoadSettingsAndStats(); debugTime = 0f; } }
// Activates only the Finish objects whose Filled is 0, so a repeated press leaves already filled
// ones alone.
if(Input.GetKey(KeyCode.F)&&MODE==MODE_GAME) { if(debugTime >= 0.3f) { debugTime = 0f; GameObject[] list = GameObject.FindGameObjectsWithTag("Finish"); foreach(GameObject obj in list) { Finish y = obj.GetComponent<Finish>(); if(y.Filled==0) { y.Activate(); } } } }
// Level skip: pack 1 holds 5 levels and later packs 25; crossing a pack boundary sets addanim for
// the longer transition.
if(Input.GetKey(KeyCode.N)&&MODE==MODE_GAME) { if(debugTime >= 0.3f) { debugTime = 0f; levSel++; bool addanim = false; if(packSel==1&&levSel>5) { packSel = 2; levSel = 1; addanim = true; }
if(packSel>1&&levSel>25) { packSel++; levSel = 1; addanim = true; }
// Going past the last original pack clamps to its level 25 and runs the DialogType 2 path of
// ModeSetting 90, which resets the level and heads back to level select.
if(packSel>packOrigTotal) { packSel = packOrigTotal; levSel = 25; ModeSetting = 90; DialogType = 2; moding = 0.01f; } else {
// Flat index into the original levels: pack 1 uses 0-4, and pack p>1, level l uses (p-2)*25+5+l-1;
// for example pack 3 level 2 gives 25+5+1 = 31.
if(packSel==1) { levelCURRENT = DATA_ORIG_Levels[(levSel-1)]; } else if(packSel>1) { levelCURRENT = DATA_ORIG_Levels[((packSel-2)*25+5)+levSel-1]; }
packNameSel = DATA_ORIG_Packs[packSel-1]; tutorial = 0;
// The view drops to pause with a new background, then ModeSetting 10 loads the level once moding
// reaches 0; nextLevel makes branch 10 skip its menu overlay fade.
SetViewMode(MODE_PAUSE); RandomizeBackgroundColor(); board.renderer.material.SetColor("_Color",backgroundColor);
// moding 1 gives about 0.67 s of transition, while 0.01 finishes on the next frame.
ModeSetting = 10; nextLevel = true; if(addanim) { moding = 1f; } else { moding = 0.01f; } } } }
}
// LOAD/PLAY
if(MODE==MODE_PREVIEW||MODE==MODE_GAME) {
// MASK cells below 0 step up by one for every 0.02 s of collected time until they reach 0; the
// while loop catches up after long frames, e.g. a 0.05 s frame applies two steps and keeps 0.01.
maskTime += Time.deltaTime; while(maskTime>=0.02f) { maskTime -= 0.02f; for(int y=0; y<BOARD_H; y++) { for(int x=0; x<BOARD_W; x++) { if(MASK[x,y]<0) { MASK[x,y] = MASK[x,y]+1; } } } }
if(DEVELOPMENT&&Input.GetKey(KeyCode.Space)) { if(debugTime>=0.3f) { debugDisplay = !(debugDisplay); debugTime = 0f; } }
}
// Escape acts once per press, since keyBackReset is cleared here and set again only on a frame
// with Escape up; it is ignored while a transition or panel animation is running.
if(Input.GetKey(KeyCode.Escape)) { if(keyBackReset) { if(moding==0&&ModeSetting==0&&pausing==0) {
keyBackReset = false;
// Each press opens a 0.5 s window, and presses inside it add up in backCount.
backCount++; backTimeout = 0.5f;
// Five presses, each within 0.5 s of the previous one, quit: the screen fades to black over 1 s
// and the callback freezes time and quits, while ModeSetting 999 speeds up the menu music fade.
if(backCount>=5) { tutorial = 0;
CameraFade.StartAlphaFade(Color.black,false,1f,0f,()=>{ Time.timeScale = 0.0f; Application.Quit(); });
ModeSetting = 999; moding = 1f; backCount = 0; return; }
// Any other press performs the screen's back action through ControlClicked or ButtonClicked, as a
// tap would; the level error dialog and open forms come before the mode, and the rating form
// zeroes RatingStars so no rating is sent.
if(levelVersionError) { ControlClicked(DialogOK);
} else if(NAMEFORM) { ControlClicked(DialogOK);
} else if(SEARCHFORM) { ControlClicked(DialogOK);
} else if(RATINGFORM) { RatingStars = 0; ControlClicked(DialogOK);
} else if(MODE==MODE_MENU) { if(INBOX) { ControlClicked(Inbox); } else if(DIALOG) { ControlClicked(DialogNo); } else { ShowDialog(1); if(SETTING_Sound) { DialogYes.audio.Play(); } }
} else if(MODE==MODE_ACHIEVS) { buttonAchievs.SendMessage("OnMouseDown");
} else if(MODE==MODE_PACK_SELECT||MODE==MODE_GAME) { if(DIALOG&&(DialogType==4||DialogType==5)) { ControlClicked(DialogOK); }
else if(DIALOG&&DialogType>5) { ControlClicked(DialogNo); } else { ControlClicked(panelCircle); }
} else if(MODE==MODE_PACK_SEARCH) { ControlClicked(panelCircle);
} else if(MODE==MODE_PAUSE||MODE==MODE_FINISHED) { if(DIALOG) { ControlClicked(DialogNo); } else { ShowDialog(2); if(SETTING_Sound) { DialogYes.audio.Play(); } }
} else if(MODE==MODE_LEVEL_SELECT) { ControlClicked(panelCircle);
} else if(MODE==MODE_PREVIEW) { GameObject obj = GameObject.Find("ButtonPlay"); if(SETTING_Sound) { obj.audio.Play(); } ButtonClicked(obj);
} else if(MODE==MODE_EDITOR) { GameObject obj = GameObject.Find("ButtonExit"); if(SETTING_Sound) { obj.audio.Play(); } ButtonClicked(obj); }
}}} if(!Input.GetKey(KeyCode.Escape)) { keyBackReset = true; } if(backCount>0) { if(backTimeout<=0f) { backCount = 0; } }
// PLANTS FIX
bool plantsVisible = false;
// Plants and their particles show only in menu, pause and finished modes, and only while the
// circle panel is within 0.1 of its open height 1.741379.
if(MODE==MODE_MENU) { plantsVisible = true;
} else if(MODE==MODE_PAUSE||MODE==MODE_FINISHED) { plantsVisible = true; }
if(Mathf.Abs(panelCircle.transform.position.y-1.741379f)>0.1f) { plantsVisible = false; }
// States are written only when visibility changes, so the particles restart once per show, not
// every frame.
if(plantsVisible!=		jaltetoParticles.transform.renderer.enabled) {
	jaltetoParticles.transform.renderer.enabled = plantsVisible;
	jaltetoParticles.collider.enabled = plantsVisible;
	circleParticles.transform.renderer.enabled = plantsVisible;
	// Renderers on children of circleParticles are switched too, so the whole hierarchy shows or
	// hides together.
	Renderer[] list = circleParticles.GetComponentsInChildren<Renderer>();
	foreach(Renderer x in list) {
	x.enabled = plantsVisible;
	}
	
	if(plantsVisible) {
		jaltetoParticles.Play(); circleParticles.Play();
	}
}
// Start/Stop Pause
if(pausing>3f) {
// pausing is a signed phase counter, with one phase per whole number: positive values run 4 down
// to 0 and bring the panels in, negative values run -4 up to 0 and send them out; this first phase
// waits 0.2 s, then moves the plants and, in pause, pauses object audio.
pausing -= Time.deltaTime*5f;
if(pausing<=3f) { pausing = 3f;
if(MODE==MODE_PAUSE||MODE==MODE_FINISHED) { plantZ = 40f; UpdatePlantsZ(); if(MODE==MODE_PAUSE) { UnPauseAudioInObjects(true); } }
}
} else if(pausing>2f) {
// Phase 3 to 2 at 4 per second (0.25 s): 3-pausing goes 0 to 1 and slides the panels from
// off-screen to rest, e.g. at 2.5 the circle is at about 9.92; particles start once at 2.
pausing -= Time.deltaTime*4f; if(pausing<=2f) { pausing = 2f; panelParticles.Play(); }
panelTop.transform.position = new Vector3(0,Mathf.Lerp(25.14038f,8.774216f,3f-pausing),panelTop.transform.localPosition.z);
panelBottom.transform.position = new Vector3(0,Mathf.Lerp(-26.94642f,-7.190117f,3f-pausing),panelBottom.transform.localPosition.z);
panelCircle.transform.position = new Vector3(0,Mathf.Lerp(18.10754f,1.741379f,3f-pausing),10f);
// The back-to-menu and reload buttons slide in only for pause and finish.
if(MODE==MODE_PAUSE||MODE==MODE_FINISHED) {
buttonBackMenu.transform.position = new Vector3(buttonBackMenu.transform.localPosition.x,Mathf.Lerp(-34.624783f,1.741379f,3f-pausing),buttonBackMenu.transform.localPosition.z);
buttonReload.transform.position = new Vector3(buttonReload.transform.localPosition.x,Mathf.Lerp(-34.624783f,1.741379f,3f-pausing),buttonReload.transform.localPosition.z);
}
} else if(pausing>1f) {
// Phase 2 to 1 spins the circle one full turn; rotation is reset to zeroRotation first, so the
// angle (2-pausing)*360 is absolute, not added each frame.
pausing -= Time.deltaTime*4f; if(pausing<=1f) { pausing = 1f; }
panelCircle.transform.rotation = zeroRotation;
panelCircle.transform.Rotate(0,0,(2f-pausing)*360);
} else if(pausing>0f) {
// Phase 1 to 0 at 5 per second; on landing, the menu (except while ModeSetting is 6) starts
// transition 2 with moding 2, which takes about 1.33 s.
pausing -= Time.deltaTime*5f; if(pausing<0f) { pausing = 0f; panelCircle.renderer.material.SetTextureOffset ("_MainTex", new Vector2(panelCircleOffsetX,0.75f) );
if(MODE==MODE_MENU&&ModeSetting!=6) { ModeSetting = 2; moding = 2f; jaltetoParticles.Play(); circleParticles.Play(); }
}
} else if(pausing<-3f) {
// Opening begins: -4 to -3 at 5 per second, and the circle texture offset is set once pausing
// passes -3.2, after about 0.16 s.
pausing += Time.deltaTime*5f; if(pausing>-3.2) { panelCircle.renderer.material.SetTextureOffset ("_MainTex", new Vector2(panelCircleOffsetX,0.75f) ); }
if(pausing>-3f) { pausing = -3f; }
} else if(pausing<-2f) {
// -3 to -2 at 6 per second spins the circle back, the angle going from 360 to 0.
pausing += Time.deltaTime*6f; if(pausing>-2f) { pausing = -2f; }
panelCircle.transform.rotation = zeroRotation;
panelCircle.transform.Rotate(0,0,(-pausing-2f)*360);
} else if(pausing<-1f) {
// -2 to -1 only waits, about 0.2 s.
pausing += Time.deltaTime*5f; if(pausing>-1f) { pausing = -1f; }
} else if(pausing<0f) {
// -1 to 0 at 6 per second; on reaching 0, pause returns to game mode and object audio resumes.
pausing += Time.deltaTime*6f; if(pausing>0f) { pausing = 0f; panelCircle.renderer.material.SetTextureOffset ("_MainTex", new Vector2(panelCircleOffsetX,0.75f) );
if(MODE==MODE_PAUSE) { MODE = MODE_GAME; }
UnPauseAudioInObjects(false);
}
// In this last phase -pausing runs 1 to 0, so panels and buttons slide from rest back off-screen;
// at -0.5 the circle is again at about 9.92.
panelTop.transform.position = new Vector3(0,Mathf.Lerp(25.14038f,8.774216f,-pausing),panelTop.transform.localPosition.z);
panelBottom.transform.position = new Vector3(0,Mathf.Lerp(-26.94642f,-7.190117f,-pausing),panelBottom.transform.localPosition.z);
panelCircle.transform.position = new Vector3(0,Mathf.Lerp(18.10754f,1.741379f,-pausing),10f);
buttonAchievs.transform.position = new Vector3(0,Mathf.Lerp(-22.398869f,-6.032707f,-pausing),buttonAchievs.transform.localPosition.z);
buttonSound.transform.position = new Vector3(buttonSound.transform.localPosition.x,Mathf.Lerp(-23.950634f,-7.584473f,-pausing),buttonSound.transform.localPosition.z);
buttonMusic.transform.position = new Vector3(buttonMusic.transform.localPosition.x,Mathf.Lerp(-23.950634f,-7.584473f,-pausing),buttonMusic.transform.localPosition.z);
buttonBackMenu.transform.position = new Vector3(buttonBackMenu.transform.localPosition.x,Mathf.Lerp(-34.624783f,1.741379f,-pausing),buttonBackMenu.transform.localPosition.z);
buttonReload.transform.position = new Vector3(buttonReload.transform.localPosition.x,Mathf.Lerp(-34.624783f,1.741379f,-pausing),buttonReload.transform.localPosition.z);
}
// PACKS
if(MODE==MODE_PACK_SELECT) { if(Packsubs) { if(ModeSetting==0) { Packsubs = false;
	// Pack sub-panels rise at 5 units per second to 1.5 above their pack in a cascade, each
	// starting only once the previous one is more than 0.5 above its own; Packsubs stays true only
	// while something moved this frame.
	if(Pack1sub.transform.position.y<Pack1.transform.position.y+1.5f) { float h = Pack1sub.transform.position.y + 5f*Time.deltaTime; if(h>(Pack1.transform.position.y+1.5f)) { h = Pack1.transform.position.y+1.5f; } Pack1sub.transform.position = new Vector3(Pack1sub.transform.position.x, h, Pack1sub.transform.position.z); Packsubs = true; }
	if(Pack2sub.transform.position.y<Pack2.transform.position.y+1.5f) { if(Pack1sub.transform.position.y>Pack1.transform.position.y+0.5f) { float h = Pack2sub.transform.position.y + 5f*Time.deltaTime; if(h>(Pack2.transform.position.y+1.5f)) { h = Pack2.transform.position.y+1.5f; } Pack2sub.transform.position = new Vector3(Pack2sub.transform.position.x, h, Pack2sub.transform.position.z); Packsubs = true; } }
	// On tab 1, packs 3, 4 and 5 need falconCountORIG of at least 30, 60 and 90; a locked pack
	// also stops every later one, since each waits for the height of the one before.
	if(Pack3sub.transform.position.y<Pack3.transform.position.y+1.5f) { if(Pack2sub.transform.position.y>Pack2.transform.position.y+0.5f) { if((falconCountORIG>=30&&PackTab==1)||PackTab!=1) { float h = Pack3sub.transform.position.y + 5f*Time.deltaTime; if(h>(Pack3.transform.position.y+1.5f)) { h = Pack3.transform.position.y+1.5f; } Pack3sub.transform.position = new Vector3(Pack3sub.transform.position.x, h, Pack3sub.transform.position.z); Packsubs = true; } } }
	if(Pack4sub.transform.position.y<Pack4.transform.position.y+1.5f) { if(Pack3sub.transform.position.y>Pack3.transform.position.y+0.5f) { if((falconCountORIG>=60&&PackTab==1)||PackTab!=1) { float h = Pack4sub.transform.position.y + 5f*Time.deltaTime; if(h>(Pack4.transform.position.y+1.5f)) { h = Pack4.transform.position.y+1.5f; } Pack4sub.transform.position = new Vector3(Pack4sub.transform.position.x, h, Pack4sub.transform.position.z); Packsubs = true; } } }
	if(Pack5sub.transform.position.y<Pack5.transform.position.y+1.5f) { if(Pack4sub.transform.position.y>Pack4.transform.position.y+0.5f) { if((falconCountORIG>=90&&PackTab==1)||PackTab!=1) { float h = Pack5sub.transform.position.y + 5f*Time.deltaTime; if(h>(Pack5.transform.position.y+1.5f)) { h = Pack5.transform.position.y+1.5f; } Pack5sub.transform.position = new Vector3(Pack5sub.transform.position.x, h, Pack5sub.transform.position.z); Packsubs = true; } } }
} } }
// Mode Change
if(ModeSetting>0||moding>0) {
// moding falls 1.5 per second and stops at 0, e.g. a start of 1 lasts about 0.67 s; with
// ModeSetting 0 this only counts down.
moding -= 1.5f*Time.deltaTime; if(moding<0f) { moding = 0f; }
	if(ModeSetting==1) { // Exit game menu
	// Once moding is 2 or less, the closing panel sequence starts and moding is zeroed, so the
	// commit block runs this frame and clears ModeSetting.
	if(moding<=2f) { pausing = 4f; if(SETTING_Sound) { audioPanelDown.Play(); } moding = 0f; }
	} else if(ModeSetting==2) { // Back menu
		// Menu overlays fade in, from alpha 0 at moding 2 to 1 at moding 0.
		Color c = new Color(1,1,1,(2f-moding)/2f);
		menuBottom.renderer.material.SetColor("_Color",c);
		menuTop.renderer.material.SetColor("_Color",c);
		menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
		// Moving settings buttons out only
		float x = 1f; if(moding<=1) { if(moding>0.5f) { x = 1f-((moding-0.5f)*2); }
			// Over moding 1 to 0.5, x ramps 0 to 1 (moding 0.75 gives 0.5) and then stays 1,
			// sliding the settings buttons up into place.
			buttonAchievs.transform.position = new Vector3(0,Mathf.Lerp(-37.39887f,-6.032707f,x),buttonAchievs.transform.localPosition.z);
			buttonSound.transform.position = new Vector3(buttonSound.transform.localPosition.x,Mathf.Lerp(-63.950634f,-7.584473f,x),buttonSound.transform.localPosition.z);
			buttonMusic.transform.position = new Vector3(buttonMusic.transform.localPosition.x,Mathf.Lerp(-63.950634f,-7.584473f,x),buttonMusic.transform.localPosition.z);
	}
} else if(ModeSetting==3) { // Open Achievs
	// In the first half (moding at or above 0.5) the overlays fade out, and the return ends the
	// whole frame here.
	float x = 1f; if(moding>=0.5f) {
		Color c = new Color(1,1,1,(moding-0.5f)*2);
		menuBottom.renderer.material.SetColor("_Color",c);
		menuTop.renderer.material.SetColor("_Color",c);
		menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
		// Between 0.9 and 0.7, x = (moding-0.7)*5 goes 1 to 0, e.g. 0.8 gives 0.5, easing the
		// achievements button down.
		if(moding<=0.9f && moding>0.7f) { x = (moding-0.7f)*5f;
		buttonAchievs.transform.position = new Vector3(0,Mathf.Lerp(-9.3f,-6.032707f,x),buttonAchievs.transform.localPosition.z);
		} 
		return;
	} else { // MODING<0.5
	// In the second half the overlays are hidden and x = moding*2 runs 1 to 0, sliding the
	// achievements panel in while its background grows to scale 22.
	menuBottom.renderer.enabled = false; menuTop.renderer.enabled = false;
	x = moding*2;
	// Moving Achievs UI In
	buttonAchievs.transform.position = new Vector3(0,Mathf.Lerp(12.71091f,-9.3f,x),buttonAchievs.transform.localPosition.z);
	AchievsTop.transform.position = new Vector3(0,Mathf.Lerp(10.9814f,-11.02951f,x),AchievsTop.transform.localPosition.z);
	AchievsBottom.transform.position = new Vector3(0,-11.02951f,AchievsBottom.transform.localPosition.z);
	AchievsBack.transform.position = new Vector3(0,Mathf.Lerp(-0.174055f,-11.02951f,x),AchievsBack.transform.localPosition.z);
	AchievsBack.transform.localScale = new Vector3(AchievsBack.transform.localScale.x,Mathf.Lerp(22f,0f,x),AchievsBack.transform.localScale.z);
	} // Moding<0.5
	
} else if(ModeSetting==4) { // Close Achievs
	// Reverse of opening achievements: x = (0.8-moding)*3.33 stays 0 until 0.8 and reaches about 1
	// at 0.5, then stays 1 so the panel stays collapsed.
	float x = 1f;
	if(moding>=0.5f) {
		x = (0.8f-moding)*3.33f; if(x<0f) { x = 0f; }
		if(moding<0.8f) { buttonAchievs.transform.position = new Vector3(0,Mathf.Lerp(12.71091f,-9.3f,x),buttonAchievs.transform.localPosition.z); }
	} else { // Moding<0.5
		// Second half: the overlays fade back in and the achievements renderers are hidden.
		Color c = new Color(1,1,1,(0.5f-moding)*2);
		menuBottom.renderer.material.SetColor("_Color",c);
		menuTop.renderer.material.SetColor("_Color",c);
		menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
		AchievsTop.renderer.enabled = false;
		AchievsBack.renderer.enabled = false; AchievsBottom.renderer.enabled = false;
		// Moving settings buttons out only
		buttonAchievs.transform.position = new Vector3(0,Mathf.Lerp(-9.3f,-6.032707f,1f-moding*2),buttonAchievs.transform.localPosition.z);
	}
	// These run every frame of branch 4, using whichever x the half above chose.
	AchievsTop.transform.position = new Vector3(0,Mathf.Lerp(10.9814f,-11.02951f,x),AchievsTop.transform.localPosition.z);
	AchievsBack.transform.position = new Vector3(0,Mathf.Lerp(-0.174055f,-11.02951f,x),AchievsBack.transform.localPosition.z);
	AchievsBack.transform.localScale = new Vector3(AchievsBack.transform.localScale.x,Mathf.Lerp(22f,0f,x),AchievsBack.transform.localScale.z);
} else if(ModeSetting==5) { // Open Pack Select
	// Overlays fade out with moding; the 1.05 factor makes the start alpha slightly above 1.
	if(moding>=0f) {
		Color c = new Color(1,1,1,moding*1.05f);
		menuBottom.renderer.material.SetColor("_Color",c);
		menuTop.renderer.material.SetColor("_Color",c);
		menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
	} else {
		menuBottom.renderer.enabled = false; menuTop.renderer.enabled = false;
	}
} else if(ModeSetting==6) { // Close Pack Select
	// Overlays fade in, from alpha 0 at moding 1 up to 1.
	Color c = new Color(1,1,1,1f-moding);
	menuBottom.renderer.material.SetColor("_Color",c);
	menuTop.renderer.material.SetColor("_Color",c);
	menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
	// Moving settings buttons out only
	float x = 1f;
	if(moding<=1.5f) {
		// x = 1-moding*2, clamped at 0, stays 0 until moding 0.5 and reaches 1 at 0, bringing the
		// settings buttons back.
		x = 1f-moding*2; if(x<0f) { x = 0f; }
		buttonAchievs.transform.position = new Vector3(0,Mathf.Lerp(-37.39887f,-6.032707f,x),buttonAchievs.transform.localPosition.z);
		buttonSound.transform.position = new Vector3(buttonSound.transform.localPosition.x,Mathf.Lerp(-63.950634f,-7.584473f,x),buttonSound.transform.localPosition.z);
		buttonMusic.transform.position = new Vector3(buttonMusic.transform.localPosition.x,Mathf.Lerp(-63.950634f,-7.584473f,x),buttonMusic.transform.localPosition.z);
	}
} else if(ModeSetting==7) { // Close Play (Center)
	// Mathf.Lerp clamps t to 0..1, so with x = moding*10 the circle moves only in the last 0.1 of
	// moding, from 18.10754 down to 15.7808.
	float x = moding*10;
	panelCircle.transform.position = new Vector3(0,Mathf.Lerp(15.7808f,18.10754f,x),10f);
} else if(ModeSetting==22) { // Close Play/Search (Center)
	// Same motion packed into the last 0.05 of moding.
	float x = moding*20;
	panelCircle.transform.position = new Vector3(0,Mathf.Lerp(15.7808f,18.10754f,x),10f);
} else if(ModeSetting==8) { // Back Edit to Play/Search (Center)
	// Reverse motion: in the last 0.1 of moding the circle rises from 15.7808 to 18.10754.
	float x = moding*10;
	panelCircle.transform.position = new Vector3(0,Mathf.Lerp(18.10754f,15.7808f,x),10f);
} else if(ModeSetting==10) { // Start game soon/LOAD LEVEL
	// The overlay fade is skipped when nextLevel is set, so a level skip keeps the current overlay
	// colour.
	if(!nextLevel) {
	Color c = new Color(1,1,1,1f-moding);
	menuBottom.renderer.material.SetColor("_Color",c);
	menuTop.renderer.material.SetColor("_Color",c);
	}
	menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
} else if(ModeSetting==11) { // Close Pause
	// Overlays fade out as moding falls.
	Color c = new Color(1,1,1,moding);
	menuBottom.renderer.material.SetColor("_Color",c);
	menuTop.renderer.material.SetColor("_Color",c);
	menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
} else if(ModeSetting==12) { // Close Dialog
	Color c = new Color(1,1,1,1f-moding);
	menuBottom.renderer.material.SetColor("_Color",c);
	menuTop.renderer.material.SetColor("_Color",c);
	menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
} else if(ModeSetting==13) { // Close Pause + Menu
	Color c = new Color(1,1,1,moding);
	menuBottom.renderer.material.SetColor("_Color",c);
	menuTop.renderer.material.SetColor("_Color",c);
	menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
} else if(ModeSetting==14) { // Close Finish+Menu
	Color c = new Color(1,1,1,moding);
	menuBottom.renderer.material.SetColor("_Color",c);
	menuTop.renderer.material.SetColor("_Color",c);
	menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
	// Finish falcons disable
	GameFalcons.renderer.enabled = false;
	// The circle rises only in the last 0.25 of moding, where moding*4 drops below 1.
	if(moding<=0.25f) { panelCircle.transform.position = new Vector3(0,Mathf.Lerp(15.7808f,18.10754f,moding*4),10f); }
} else if(ModeSetting==15) { // Finish->Shared
	// Waits until moding is 1 or less; while achievements are still pending, moding is held at 1
	// so the transition stalls.
	if(moding<=1f) {
	if(achievCount>0) { moding = 1;
	} else {
	// The closing panel sequence starts only from idle (pausing 0), so it is not restarted on
	// later frames.
	if(pausing==0) { pausing = 4f; pauseBlink = -4f; pauseBlinkCount = 0; if(SETTING_Sound) { audioPanelDown.Play(); } }
	Color c = new Color(1,1,1,1f-moding);
	menuBottom.renderer.material.SetColor("_Color",c);
	menuTop.renderer.material.SetColor("_Color",c);
	menuBottom.renderer.enabled = true; menuTop.renderer.enabled = true;
	}}
}
// Mode Change
if(moding==0) {
	// Commit block, reached on the frame moding hits 0; branches that chain another step set new
	// values and return, so the clearing of ModeSetting at the end does not wipe them.
	if(ModeSetting==3) { // Open Achievs
	acCount = 0; acTime = 0f; acSound = 0f; SetViewMode(MODE_ACHIEVS);
	} else if(ModeSetting==4) { // Close Achievs
	buttonAchievs.transform.position = new Vector3(0,-6.032707f,29f);
	panelCircle.transform.position = new Vector3(panelCircle.transform.position.x,panelCircle.transform.position.y,19f);
	pauseBlink = 0f; pauseBlinkCount = 0; SetViewMode(MODE_MENU);
	} else if(ModeSetting==5) { // Open Pack Select
	// The hier clocks start negative and staggered, so the first picks come at about 4.2 s, 5.8 s
	// and 8.3 s of real time; falconCount starts at 0 unless falconCountORIG is already 90 or
	// more.
	SetViewMode(MODE_PACK_SELECT); hierTime = -1f; hierRndTime = -2f; hierOppTime = -3f; falconTime = 0f; falconCount = 0; if(falconCountORIG>=90) { falconCount = falconCountORIG; }
	} else if(ModeSetting==6) { // Close Pack Select
	AchievsTop.transform.position = new Vector3(0,-11.02951f,AchievsTop.transform.localPosition.z);
	AchievsBottom.transform.position = new Vector3(0,-11.02951f,AchievsBottom.transform.localPosition.z);
	AchievsBack.transform.position = new Vector3(0,-11.02951f,AchievsBack.transform.localPosition.z);
	AchievsBack.transform.localScale = new Vector3(AchievsBack.transform.localScale.x,0f,AchievsBack.transform.localScale.z);
	} else if(ModeSetting==7) { // Close Play (Center)
	// Entering level select lays out the full-height achievements background and parks the circle
	// at its top height.
	SetViewMode(MODE_LEVEL_SELECT);
	levelProgressTime = 1.5f;
	levSel = 0; SetPacks(); SetButtons();
	board.renderer.material.SetColor("_Color",new Color(1f,1f,1f,1f));
	AchievsTop.transform.position = new Vector3(0,12.5f,AchievsTop.transform.localPosition.z);
	AchievsBottom.transform.position = new Vector3(0,-13f,AchievsBottom.transform.localPosition.z);
	AchievsBack.transform.position = new Vector3(0,0f,AchievsBack.transform.localPosition.z);
	AchievsBack.transform.localScale = new Vector3(AchievsBack.transform.localScale.x,25f,AchievsBack.transform.localScale.z);
	panelCircle.transform.position = new Vector3(0,15.7808f,10f);
	} else if(ModeSetting==8) { // Back Edit to Play/Search (Center)
	// Returning from the editor rebuilds pack select, resetting falconCount in the same way as
	// branch 5.
	SetViewMode(MODE_PACK_SELECT); falconTime = 0f; falconCount = 0; if(falconCountORIG>=90) { falconCount = falconCountORIG; }
	SetPacks();
	SetSearch(); SetButtons();
	AchievsBottom.transform.position = new Vector3(0,-11.02951f,AchievsBottom.transform.localPosition.z);
	panelCircle.transform.position = new Vector3(0,18.10754f,10f);
	panelCircle.transform.renderer.material.SetTextureOffset ("_MainTex", new Vector2(panelCircleOffsetX,0.75f) );
	panelCircle.transform.rotation = zeroRotation;
	} else if(ModeSetting==9) { // Start game soon/LOAD LEVEL
	// Chains to branch 10 with moding 1.2 (0.8 s) while the panels close; the return keeps
	// ModeSetting at 10.
	plantZ = 40f; SetViewMode(MODE_PREGAME); ModeSetting = 10; moding = 1.2f; pausing = 4f; if(SETTING_Sound) { audioPanelDown.Play(); }
	
	SetPacks(); SetButtons(); return;
	} else if(ModeSetting==20) { // Editor Open
	// The editor level string is column 2 of the selected editor pack, split on '|' and indexed by
	// levSel-1.
	SetViewMode(MODE_EDITOR); SetPacks(); LoadLevelFromString(SETTING_Editor_Packs[(packSel-1),2].Split(new char[]{'|'})[(levSel-1)]); 
	SetLevelBackground(); SetButtons();
	} else if(ModeSetting==10) { // Start game soon/LOAD LEVEL
	// A non-empty result from LoadLevelFromString means the level failed to load;
	// levelVersionError sends the next OK through branch 92 to 90 with DialogType 2.
	string errorLogo = LoadLevelFromString(levelCURRENT); 
	if(errorLogo!=string.Empty) {
	DialogCaption = "Level Error"; DialogText = "Update your game to latest version to open this level!"; levelVersionError = true; ShowDialog(5); return; }
	SetViewMode(MODE_GAME); nextLevel = false; board.renderer.material = BackgroundGameMat;
	board.renderer.material.SetColor("_Color",backgroundColor);
	// Chains to branch 11 and opens the panels with pausing -4.
	ModeSetting = 11; pausing = -4f; if(SETTING_Sound) { audioPanelUp.Play(); } moding = 1f;
	tutorial = 0;
	tutorialTime = 0f;
	DialogCaption = "Hint";
	// Hint text and the tutorial value are set per level only on tab 1; elsewhere DialogText keeps
	// whatever it held before.
	if(PackTab==1&&packSel==1) {
	if(levSel==1) { tutorial = 1; DialogText = "Tap on Scarab to make him run."; } else if(levSel==2) { tutorial = 1; DialogText = "Tap on Gate to close it or open it again."; } else if(levSel==3) { tutorial = 0; DialogText = "Red Scarab goes to the left, green Scarab to the right."; } else if(levSel==4) { tutorial = 3; DialogText = "Restart level if you find yourself stuck."; } else if(levSel==5) { tutorial = 2; DialogText = "Tap on running Scarab to make him stop."; } 
	} else if(PackTab==1&&packSel==2) { if(levSel==1) { DialogText = "Change Scarab's direction    by rotating the turn."; }
	} else if(PackTab==1&&packSel==3) { if(levSel==1) { DialogText = "Ruins can be destroyed by heavy bug or by touch."; }
	} else if(PackTab==1&&packSel==4) { if(levSel==1) { DialogText = "Big Scarab can push one stone ball at a time."; }
	} else if(PackTab==1&&packSel==5) { if(levSel==1) { DialogText = "Golden Scarab ignores touch, explores level."; }
	}
	// The return keeps ModeSetting 11 for the next step.
	PlayNextTrack(); PlayGameAudio(); return;
	} else if(ModeSetting==11) { // Close Pause
	// After unpausing, a set hint opens dialog 5 and returns without clearing ModeSetting, with
	// moding 0.01 on level 5 and 0.5 otherwise.
	plantZ = 10f; panelCircleOffsetX = 0.25f; UpdatePlantsZ(); SetButtons();
	if(DialogText!=string.Empty) { ShowDialog(5); if(levSel==5) { moding = 0.01f; } else { moding = 0.5f; } return; }
	} else if(ModeSetting==13) { // Close Pause + Menu
	plantZ = 10f; panelCircleOffsetX = 0.25f; UpdatePlantsZ(); SetButtons();
	menuBottom.renderer.enabled = false; menuTop.renderer.enabled = false;
	} else if(ModeSetting==14) { // Close Finish+Menu
	// Chains to branch 7, so finishing ends in level select.
	ModeSetting = 7; moding = 0.01f;
	GameFalcons.renderer.enabled = false; return;
	} else if(ModeSetting==22) { // Close Play/Search (Center)
	// Opens the search view; the search coroutine starts only if SearchStatus is not already 1.
	SetViewMode(MODE_PACK_SEARCH); searchPage = 1; SetPacks();
	board.renderer.material.SetColor("_Color",new Color(1f,1f,1f,1f));
	AchievsTop.transform.position = new Vector3(0,12.5f,AchievsTop.transform.localPosition.z);
	AchievsBottom.transform.position = new Vector3(0,-11.02951f,AchievsBottom.transform.localPosition.z);
	AchievsBack.transform.position = new Vector3(0,0.9140798f,AchievsBack.transform.localPosition.z);
	AchievsBack.transform.localScale = new Vector3(AchievsBack.transform.localScale.x,23f,AchievsBack.transform.localScale.z);
	panelCircle.transform.position = new Vector3(0,15.7808f,10f);
	DOWNLOADING = false; WWWLoading.renderer.enabled = false;
	if(SearchStatus!=1) { SearchStatus = 1; StartCoroutine(WWWSearch()); }
	SetSearch();
	} else if(ModeSetting==90) { // Another Popup result
	// After Popup
	HideDialog();
	// Branch 90 acts on a confirmed dialog by its DialogType; type 1 quits with the same fade as
	// five back presses.
	if(DialogType==1) {
		tutorial = 0; // Quit game
		CameraFade.StartAlphaFade(Color.black,false,1f,0f,()=>{ Time.timeScale = 0.0f; Application.Quit(); }); ModeSetting = 999; moding = 1f; return;
	} else if(DialogType==2) {
		// Type 2 resets the level, dims the menu background and chains through 14 and 7 back to
		// level select with the panels opening.
		ResetLevel();
		panelCircleOffsetX = 0; panelCircle.renderer.material.SetTextureOffset ("_MainTex", new Vector2(panelCircleOffsetX,0.75f) );
		board.renderer.material = BackgroundMenuMat; board.renderer.material.SetColor("_Color",new Color(0.5f,0.5f,0.5f,1f));
		SetViewMode(MODE_GAME); ModeSetting = 14; moding = 1.1f; pauseBlink = 0f; pauseBlinkCount = 0; pausing = -4f; if(SETTING_Sound) { audioPanelUp.Play(); } return;
	} else if(DialogType==3) {
		tutorial = 0; // Restart level
		// Restart counts in the stats and reloads through branch 10 on the next frame.
		SetViewMode(MODE_PAUSE); STAT_TOTAL_Restarts++; ModeSetting = 10; moding = 0.01f; return;
	} else if(DialogType==6) {
		// Publish
		PackPublish1.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		// All five publish buttons are reset and hidden while the publish coroutine runs.
		PackPublish2.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		PackPublish3.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		PackPublish4.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		PackPublish5.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		PackPublish1.renderer.enabled = false; PackPublish2.renderer.enabled = false;
		PackPublish3.renderer.enabled = false; PackPublish4.renderer.enabled = false; PackPublish5.renderer.enabled = false;
		PUBLISHING = true; StartCoroutine(WWWPublish());
	} else if(DialogType==7) {
		// Re-Publish
		PackPublish1.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		PackPublish2.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		PackPublish3.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		PackPublish4.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		PackPublish5.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
		PackPublish1.renderer.enabled = false; PackPublish2.renderer.enabled = false;
		PackPublish3.renderer.enabled = false; PackPublish4.renderer.enabled = false; PackPublish5.renderer.enabled = false;
		PUBLISHING = true; StartCoroutine(WWWRePublish());
	} else if(DialogType==8) {
		// Open store page
		if(Application.platform==RuntimePlatform.Android) {
			// ANDROID
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.jalteto.scarabtales");
		} else if(Application.platform==RuntimePlatform.IPhonePlayer) {
		}
		// After the store page opens, achievement 65 is added and saved, and ModeSetting goes
		// straight to 0.
		achievCount = 0; achievTime = -2f; AddAchieve(65); SaveSettingsAndStats(); achievForce = true; ModeSetting = 0; return;
	} else if(DialogType==9) {
		// Delete Packet
		SETTING_Community_Packs[(packSel-1),0] = string.Empty;
		// Deleting empties all six columns of community pack slot packSel-1 before saving and
		// rebuilding the packs.
		SETTING_Community_Packs[(packSel-1),1] = string.Empty;
		SETTING_Community_Packs[(packSel-1),2] = string.Empty;
		SETTING_Community_Packs[(packSel-1),3] = string.Empty;
		SETTING_Community_Packs[(packSel-1),4] = string.Empty;
		SETTING_Community_Packs[(packSel-1),5] = string.Empty;
		SaveSettingsAndStats(); SetPacks();
	} else if(DialogType==10) {
		// Start Download Packet
		PackDownload1.renderer.enabled = false; PackDownload2.renderer.enabled = false;
		// Download buttons are hidden while the download coroutine runs.
		PackDownload3.renderer.enabled = false; PackDownload4.renderer.enabled = false; PackDownload5.renderer.enabled = false;
		DOWNLOADING = true; StartCoroutine(WWWDownload());
	}
	// Types without their own return chain to branch 100 after about 0.07 s.
	ModeSetting = 100; moding = 0.1f; return;
} else if(ModeSetting==91) { // Something Others
	// Closes the dialog and chains to a follow-up: 101 after publishing, 102 after deleting,
	// otherwise 100; a download also refreshes search.
	HideDialog(); ModeSetting = 100; moding = 0.1f;
	if(DialogType==6||DialogType==7) {				// PUBLISH PACK END
	ModeSetting = 101;
	} else if(DialogType==9) {						// DELETE PACK END
	ModeSetting = 102;
	} else if(DialogType==10) {						// DOWNLOAD PACK END
	SetSearch();
	}
	return;
} else if(ModeSetting==92) { // Something Means OK
	// Checked in order: level error, name form, search form, rating form, community tab, then any
	// other dialog.
	if(levelVersionError) { // Level Version Error
		HideDialog(); levelVersionError = false; ModeSetting = 90; DialogType = 2; moding = 0.01f; return;
	} else if(NAMEFORM) { NAMEFORM = false;
		DialogBlock.renderer.enabled = false; DialogBlock.collider.enabled = false; DialogOK.renderer.enabled = false; DialogOK.collider.enabled = false; Form1L.collider.enabled = false; Form2L.collider.enabled = false; Form1R.collider.enabled = false; Form2R.collider.enabled = false;
		// The pack name is the two form parts joined by a space, stored in column 0 of the editor
		// pack and saved.
		packNameSel = Name1 + " " + Name2; SETTING_Editor_Packs[packSel-1,0] = packNameSel; SaveSettingsAndStats();
	} else if(SEARCHFORM) { SEARCHFORM = false;
		DialogBlock.renderer.enabled = false; DialogBlock.collider.enabled = false; DialogOK.renderer.enabled = false; DialogOK.collider.enabled = false;
		SForm0.collider.enabled = false; SForm1.collider.enabled = false; SForm2.collider.enabled = false; SForm3.collider.enabled = false; SForm4.collider.enabled = false; SForm5.collider.enabled = false; SForm6.collider.enabled = false; SForm7.collider.enabled = false; SForm8.collider.enabled = false; SForm9.collider.enabled = false; SFormBack.collider.enabled = false; SFormDash.collider.enabled = false;
		// Search reruns through branch 22, since SearchStatus 0 lets it start a new search.
		SearchStatus = 0; ModeSetting = 22; moding = 0.01f; SearchBar.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0,0.75f) ); return;
	} else if(RATINGFORM) { RATINGFORM = false; DialogBlock.renderer.enabled = false; DialogBlock.collider.enabled = false; DialogOK.renderer.enabled = false; DialogOK.collider.enabled = false;
		SForm0.collider.enabled = false; SForm1.collider.enabled = false; SForm2.collider.enabled = false; SForm3.collider.enabled = false; SForm4.collider.enabled = false;
		// A rating is sent only when at least one star was chosen.
		if(RatingStars>0) { RATING = true; StartCoroutine(WWWRating()); }
		ModeSetting = 0; SetPacks(); return;
	} else if(PackTab==3) {
		HideDialog(); ModeSetting = 101; moding = 0.01f; return;
	} else {
		HideDialog(); ModeSetting = 100; moding = 0.1f; return;
	}
} else if(ModeSetting==99) { // Show Dialog
	// Shows the dialog, then hands over to branch 100 after about 0.07 s.
	ShowHideDialog(true); ModeSetting = 100; moding = 0.1f; return;
} else if(ModeSetting==100) { // Open Dialog
	// Enables the controls of whichever form is open and sets their texture offsets.
	if(NAMEFORM) { // Name Form
		Form1R.collider.enabled = true; Form1R.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0.375f) );
		Form2R.collider.enabled = true; Form2R.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0.375f) );
		Form1L.collider.enabled = true; Form1L.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.375f, 0.125f) );
		Form2L.collider.enabled = true; Form2L.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.375f, 0.125f) );
	} else if(SEARCHFORM) { // Search Form
		SForm0.collider.enabled = true; SForm1.collider.enabled = true; SForm2.collider.enabled = true; SForm3.collider.enabled = true; SForm4.collider.enabled = true; SForm5.collider.enabled = true; SForm6.collider.enabled = true; SForm7.collider.enabled = true; SForm8.collider.enabled = true; SForm9.collider.enabled = true; SFormBack.collider.enabled = true; SFormDash.collider.enabled = true;
		SForm0.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SForm1.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SForm2.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SForm3.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SForm4.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SForm5.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SForm6.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SForm7.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SForm8.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SForm9.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.75f));
		SFormBack.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0.75f) );
		SFormDash.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0.75f) );
	}
} else if(ModeSetting==101) { // Reset publish buttons
	// Returns all five publish buttons to the same texture offset used before publishing.
	PackPublish1.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
	PackPublish2.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
	PackPublish3.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
	PackPublish4.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
	PackPublish5.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.375f, 0.0625f));
} else if(ModeSetting==102) { // Reset delete buttons
	// All five delete buttons get the same texture offset.
	PackDelete1.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.5f));
	PackDelete2.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.5f));
	PackDelete3.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.5f));
	PackDelete4.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.5f));
	PackDelete5.renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f, 0.5f));
}
// END
ModeSetting = 0; 
}}
// changeMode is a frame countdown, and SetMODE runs on the frame it reaches 0; frames that return
// early do not count.
if(changeMode>0) { changeMode--; if(changeMode<=0) { SetMODE(); } }
} }
