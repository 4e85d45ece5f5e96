/*
 * Sets up the game's single Unity component, and holds the board grid and the text format that
 * levels are saved in. Start copies the scene references and audio sources into fields. It loads
 * the saved settings, resets the level, starts the store library and enters the menu mode.
 * SetViewMode only records a mode and sets changeMode; SetMODE then repositions the camera and
 * panels for that mode. The level functions share levelData, levelEditor, BOARD and MASK.
 * GenerateRandomLevel and LoadLevelFromString both fill levelEditor from a byte stream, and
 * SaveLevelToString writes that stream back out as text.
 */
using UnityEngine;
using System;

public partial class Game : MonoBehaviour 
{
	// global
	private void Start() 
	{
		// set refs
		levelGroup = refLevelGroup;
		// Each reference is copied into a field that static methods such as InAppPurchase, SetMODE
		// and ResetLevel use directly, so these copies must happen before any of those methods
		// run.
		prefabFloor1 = refFloor1;
		prefabFloor2 = refFloor2;
		prefabFloor3 = refFloor3;
		prefabFloor4 = refFloor4;
		prefabFloor5 = refFloor5;
		prefabFloor6 = refFloor6;
		prefabFloor7 = refFloor7;
		prefabFloor8 = refFloor8;
		prefabWall1 = refWall1;
		prefabWall2 = refWall2;
		prefabWall3 = refWall3;
		prefabWall4 = refWall4;
		prefabWall5 = refWall5;
		prefabWall6 = refWall6;
		prefabWall7 = refWall7;
		prefabWall8 = refWall8;
		prefabGrass1 = refGrass1;
		prefabGrass2 = refGrass2;
		prefabGrass3 = refGrass3;
		prefabGrass4 = refGrass4;
		prefabSwitch1 = refSwitch1;
		prefabSwitch2 = refSwitch2;
		prefabSwitch3 = refSwitch3;
		prefabSwitch4 = refSwitch4;
		prefabGate = refGate;
		prefabGateFree = refGateFree;
		prefabHole = refHole;
		prefabDecay = refDecay;
		prefabFinish = refFinish;
		prefabBug1 = refBug1;
		prefabBug2 = refBug2;
		prefabBug3 = refBug3;
		prefabBug1S = refBug1S;
		prefabBug2S = refBug2S;
		prefabBug3S = refBug3S;
		prefabDiamond = refDiamond;
		prefabSphere = refSphere;
		prefabPalm1 = refPalm1;
		prefabPalm2 = refPalm2;
		prefabPalm3 = refPalm3;
		prefabPalm4 = refPalm4;
		prefabAmphora1 = refAmphora1;
		prefabAmphora2 = refAmphora2;
		prefabAmphora3 = refAmphora3;
		prefabAmphora4 = refAmphora4;
		prefabAmphora5 = refAmphora5;
		prefabAmphora6 = refAmphora6;
		prefabAmphora7 = refAmphora7;
		prefabAmphora8 = refAmphora8;
		prefabZzz = refZzz;
		blackLayer = refBlackLayer;
		selection = refSelection;
		skinCaption = refSkinCaption;
		skinCaptionCentered = refSkinCaptionCentered;
		skinText = refSkinText;
		skinTextCentered = refSkinTextCentered;
		skinEditorCentered = refSkinEditorCentered;
		panelTop = refPanelTop;
		panelBottom = refPanelBottom;
		panelCircle = refPanelCircle;
		panelParticles = refPanelParticles;
		jaltetoParticles = refPlayitoParticles;
		circleParticles = refCircleParticles;
		board = refBoard;
		boardBottom = refBoardBottom;
		boardTop = refBoardTop;
		menuBottom = refMenuBottom;
		menuTop = refMenuTop;
		buttonMusic = refButtonMusic;
		buttonSound = refButtonSound;
		buttonAchievs = refButtonAchievs;
		AchievsBack = refAchievsBack;
		AchievsTop = refAchievsTop;
		AchievsBottom = refAchievsBottom;
		TexCheck = refTexCheck;
		TexLevels = refTexLevels;
		TexHand = refTexHand;
		PackSelect = refPackSelect;
		Pack1 = refPack1;
		Pack2 = refPack2;
		Pack3 = refPack3;
		Pack4 = refPack4;
		Pack5 = refPack5;
		Pack1sub = refPack1sub;
		Pack2sub = refPack2sub;
		Pack3sub = refPack3sub;
		Pack4sub = refPack4sub;
		Pack5sub = refPack5sub;
		PackName = refPackName;
		skinJumboCentered = refSkinJumboCentered;
		skinHugeCentered = refSkinHugeCentered;
		buttonBackMenu = refButtonBackMenu;
		buttonReload = refButtonReload;
		DialogBlock = refDialogBlock;
		DialogBack = refDialogBack;
		DialogYes = refDialogYes;
		DialogOK = refDialogOK;
		DialogNo = refDialogNo;
		Hand = refHand;
		HandTouch = refHandTouch;
		Star1 = refStar1;
		Star2 = refStar2;
		Star3 = refStar3;
		Star1Active = refStar1Active;
		Star2Active = refStar2Active;
		Star3Active = refStar3Active;
		Achiev = refAchiev;
		Fireworks = refFireworks;
		BackgroundMenuMat = refBackgroundMenuMat;
		BackgroundGameMat = refBackgroundGameMat;
		TitleBack = refTitleBack;
		GameFalcons = refGameFalcons;
		Form1L = refForm1L;
		Form1R = refForm1R;
		Form2L = refForm2L;
		Form2R = refForm2R;
		Pack1status = refPack1status;
		Pack2status = refPack2status;
		Pack3status = refPack3status;
		Pack4status = refPack4status;
		Pack5status = refPack5status;
		PackPublish1 = refPackPublish1;
		PackPublish2 = refPackPublish2;
		PackPublish3 = refPackPublish3;
		PackPublish4 = refPackPublish4;
		PackPublish5 = refPackPublish5;
		PackDelete1 = refPackDelete1;
		PackDelete2 = refPackDelete2;
		PackDelete3 = refPackDelete3;
		PackDelete4 = refPackDelete4;
		PackDelete5 = refPackDelete5;
		Inbox = refInbox;
		InboxLink = refInboxLink;
		TexCommunity = refTexCommunity;
		SearchBar = refSearchBar;
		
		PackDownload1 = refPackDownload1;
		PackDownload2 = refPackDownload2;
		PackDownload3 = refPackDownload3;
		PackDownload4 = refPackDownload4;
		PackDownload5 = refPackDownload5;
		
		SearchRating = refSearchRating;
		SearchDownloads = refSearchDownloads;

		SForm0 = refSForm0;
		SForm1 = refSForm1;
		SForm2 = refSForm2;
		SForm3 = refSForm3;
		SForm4 = refSForm4;
		SForm5 = refSForm5;
		SForm6 = refSForm6;
		SForm7 = refSForm7;
		SForm8 = refSForm8;
		SForm9 = refSForm9;
		SFormBack = refSFormBack;
		SFormDash = refSFormDash;
		
		WWWLoading = refWWWLoading;
		
		
		// init variables
		CaptionColor = new Color((231/256f), 204/256f, 141/256f, 1);
		TextColor = new Color((205/256f), 155/256f, 44/256f, 1);
		
		// The component must carry at least eleven AudioSource components, in this exact order;
		// with fewer, the indexing below throws.
		AudioSource[] refs = GetComponents<AudioSource>(); 
		audioSelect = refs[0];
		audioCink = refs[1];
		audioPanelDown = refs[2];
		audioPanelUp = refs[3];
		audioAchiev = refs[4];
		audioMenu = refs[5];
		audioGameAmbient = refs[6];
		audioGameTrack0 = refs[7];
		audioGameTrack1 = refs[8];
		audioGameTrack2 = refs[9];
        audioCaption = refs[10];
		
		// determine target platform
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) IsMobile = true;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// SCREEN_RATIO is the height-to-width ratio; SetMODE multiplies it to size the
		// orthographic camera.
		SCREEN_RATIO = Screen.height / (float)Screen.width;

		TMP_LAST_MINUTE = DateTime.Now.Minute;

		// Settings must be loaded before CALCULATED_TOTAL_FALCONS is copied on the next line.
		LoadSettingsAndStats();		// load the saved settings
		falconCountORIG = CALCULATED_TOTAL_FALCONS;

		// The integer Random.Range excludes its upper bound, so this gives 0..7 and the next line
		// gives 10..17.
		hierNumber = UnityEngine.Random.Range(0, 8);
		hierOppNumber = UnityEngine.Random.Range(10, 18);

		hierRndNumber = -1;

		// reset level
		ResetLevel();

		// init StoreController
		com.soomla.unity.StoreController.Initialize(new STAssets());
		// The handler is attached right after the store is initialized, so purchase events are
		// routed into InAppPurchase.
		com.soomla.unity.Events.OnMarketPurchase += this.onMarketPurchase;
		
		// start in menu
		SetViewMode(MODE_MENU);
		
		if (SETTING_Music) audioMenu.Play();

		StartCoroutine(GetWWWData());
		
		// Ownership is checked again at every start, so items already owned turn on their features
		// without a new purchase event.
		if (com.soomla.unity.StoreInventory.NonConsumableItemExists("st_community4")) INAPP_COMMUNITY = true;
		if (com.soomla.unity.StoreInventory.NonConsumableItemExists("st_extraslots4")) SETTING_Community_Packs_Count = 25;
	}
	
	// inapp
	public void onMarketPurchase(com.soomla.unity.PurchasableVirtualItem pvi) {
		InAppPurchase(pvi.ItemId);
	}
	/// <summary>
	/// Each branch runs only when its item is not yet in effect, so repeated events for the same
	/// item do nothing. The community item hides Pack1, switches the board to the menu material and
	/// raises the pack count to at least 5. The extra-slots item raises the count to 25 and
	/// rebuilds the packs with SetPacks.
	/// </summary>
	public static void InAppPurchase(string item_id) {
		if (item_id == "st_community4" && !INAPP_COMMUNITY) {
			Pack1.renderer.enabled = false;
			Pack1.collider.enabled = false;
			INAPP_COMMUNITY = true;
			board.renderer.material = BackgroundMenuMat;
			board.renderer.material.SetColor("_Color", new Color(1,1,1,1));
			if (SETTING_Community_Packs_Count < 5) SETTING_Community_Packs_Count = 5;
			DialogCaption = "Access activated";
			DialogText = "Welcome to Scarab Tales players community!";
			ShowDialog(5);
			achievCount = 0;
			achievTime = -0.5f;
			AddAchieve(66);
			SaveSettingsAndStats();
			achievForce = true;
		} else if (item_id == "st_extraslots4" && SETTING_Community_Packs_Count < 25) {
			SETTING_Community_Packs_Count = 25;
			moding = 0;
			SaveSettingsAndStats();
			SetPacks();
		}
	}

	
	// general

	// MODE manager function to manage all transitions
	public static void SetViewMode(int mode) 
	{
		// Only the first switch, from mode 0 into the menu, starts the 2.5-second fade from black
		// and sets ModeSetting.
		if (MODE == 0 && mode == MODE_MENU) {
			ModeSetting = 1;
			moding = 3;
			CameraFade.StartAlphaFade( Color.black, true, 2.5f);
		}

		if (mode == MODE_PREGAME) {
			RandomizeBackgroundColor();
		}

        MODE = mode;
		// A nonzero changeMode keeps IgnoreUpdate and AnimationAllowed off until changeMode is
		// brought back to 0.
		changeMode = 3;
	}
	
	/// <summary>
	/// The index treats pack 1 as five slots and each later pack as 25. For example, packSel 3 and
	/// levSel 2 give (3-2)*25+5+1 = 31. That value is then wrapped by the number of RGB triples in
	/// BackgroundColors.
	/// </summary>
	private static void RandomizeBackgroundColor() {
		int index = 0;
		if (packSel == 1) {
			index = levSel - 1;
		} else {
			index = (packSel-2)*25 + 5 + (levSel-1);
		}
		index = index % (BackgroundColors.Length/3);
		backgroundColor = new Color(BackgroundColors[index*3]/256f, BackgroundColors[index*3+1]/256f, BackgroundColors[index*3+2]/256f);
	}

	// sets the stage for the given mode. GUI engine for OnGUI()
	private static void SetMODE()
	{
		if (MODE == MODE_EDITOR) {
			// The editor view is zoomed out a little and shifted one unit right. With a ratio of
			// 1.778, the size is about 25.8, compared with 24.4 in the other modes.
			Camera.main.orthographicSize = SCREEN_RATIO*14.5f;
			Camera.main.transform.position = new Vector3(1, 0, 0);
		} else {
			Camera.main.orthographicSize = SCREEN_RATIO*13.7f;
			Camera.main.transform.position = new Vector3(0, 0, 0);
		}
		// set buttons.enabled
		SetButtons();

		// With ModeSetting 1, the board panels are shown, the menu panels are hidden and
		// panelCircle is pushed back to z = 50.
		if (ModeSetting == 1) {
			boardBottom.renderer.enabled = true;
			boardTop.renderer.enabled = true;
			menuBottom.renderer.enabled = false;
			menuTop.renderer.enabled = false;
			Vector3 panelPos = panelCircle.transform.localPosition;
			panelPos.z = 50;
			panelCircle.transform.localPosition = panelPos;
		}
	}

	
	public static bool IgnoreUpdate() {
		// Updates are skipped during a dialog, or when no transition is pending and the mode is
		// neither preview nor game.
		if ((changeMode == 0 && MODE != MODE_PREVIEW && MODE != MODE_GAME) || DIALOG) return true;
		return false;
	}
	public static bool IgnoreMousedown() {
		return (MODE != MODE_PREVIEW && MODE != MODE_GAME) || DIALOG;
	}
	public static bool AnimationAllowed() {
		return (changeMode == 0 && MODE != MODE_PAUSE);
	}


	// resets level
	public static void ResetLevel()
	{
		// Every child of levelGroup is destroyed, so all objects spawned for the previous level go
		// away.
		foreach (Transform g in levelGroup.transform) {
			Destroy(g.gameObject);
		}

		ResetBoard();

		TotalTouches = 0;
		TotalScarabs = 0;
		TotalTurns = 0;
		TotalFinishes = 0;
		TotalDecays = 0;
		TotalGates = 0;
		TotalSpheres = 0;

		tutorial = 0;
		
		//hide all
		for(int g=0;g<displayAchieves.Length;g++) displayAchieves[g] = -1;
		achievTime = 0;
		achievCount = 0;
	}

	// resets level data buffer
	public static void ResetBoard()
	{
		for (int y = 0; y < BOARD_H; y++) {
			for (int x = 0; x < BOARD_W; x++) {
				// After a reset, MASK is -1 everywhere, so Mask returns -1000 for every cell until
				// SetMask writes 0 or more.
				BOARD[x,y] = -8;
				MASK[x,y] = -1;
				levelEditor[x,y,0] = 0;
				levelEditor[x,y,1] = 0;
				levelEditor[x,y,2] = 0;
			}
		}
	}
	// x=0..BOARD_W-1, y=0..BOARD_H-1
	public static int Field(int x, int y)
	{
		// -1000 is the off-board value. It cannot be confused with -8, the value that ResetBoard
		// writes into empty cells.
		if (x < 0 || x >= BOARD_W || y < 0 || y >= BOARD_H) return -1000;
		return BOARD[x,y];
	}
	// x=0..BOARD_W-1, y=0..BOARD_H-1
	public static int Mask(int x, int y)
	{
		if (x < 0 || x >= BOARD_W || y < 0 || y >= BOARD_H) return -1000;
		// A cell with a negative mask reads as -1000, the same as off-board. Otherwise, only
		// negative board values come through, and every other value reads as 0.
		if (MASK[x,y] < 0) return -1000;
		if (BOARD[x,y] < 0) return BOARD[x,y];
		else return 0;
	}
	// x=0..BOARD_W-1, y=0..BOARD_H-1
	public static int PureMask(int x, int y)
	{
		if (x < 0 || x >= BOARD_W || y < 0 || y >= BOARD_H) return -1000;
		return MASK[x,y];
	}
	// x=0..BOARD_W-1, y=0..BOARD_H-1
	public static void SetField(int x, int y, int value)
	{
		if (x < 0 || x >= BOARD_W || y < 0 || y >= BOARD_H) return;
		BOARD[x,y] = value;
	}
	// x=0..BOARD_W-1, y=0..BOARD_H-1
	public static void SetMask(int x, int y, int value)
	{
		if (x < 0 || x >= BOARD_W || y < 0 || y >= BOARD_H) return;
		MASK[x,y] = value;
	}
	// range
	public static bool InRange(Vector3 src, Vector3 dst, float range)
	{
		// The distance uses only x and y, ignoring z, and a point exactly at range counts as in
		// range.
		if (Mathf.Sqrt((src.x - dst.x)*(src.x - dst.x)+(src.y - dst.y)*(src.y - dst.y)) <= range) return true;
		else return false;
	}
	// converts a position to board displacement
	public static void PositionToTile(Vector3 position, out int x, out int y)
	{
		// Tiles are 4 units wide, and the x origin sits at -12. For example, x = -10 gives
		// floor(2/4) = 0, and x = -6 gives floor(6/4) = 1.
		x = (int)Mathf.Floor((position.x + 10 + 2) / 4);
		y = (int)Mathf.Floor((position.y + 14 + 2) / 4);
	}

	
	
	/*********
	 * Levels
	 */
	// resets the current level and generates a new random level
	public static void GenerateRandomLevel()
	{
		// The three header bytes are followed by one tile byte per cell. Any cell may add extra
		// bytes after its tile byte.
		levelData = new byte[1000];

		// header
		levelData[0] = 0;		// star level
		levelData[1] = 0;		// first skin
		levelData[2] = 0;		// top skin

		// random level data
		int start = 3;
		// Each extra byte raises both a and start, so a - start stays equal to the index of the
		// current cell. The loop therefore still covers BOARD_W*BOARD_H cells, and the check a >
		// start leaves out only the first cell.
		for(int a=3;a<(BOARD_W * BOARD_H + start);a++) {
			if (UnityEngine.Random.Range(0, 50) == 0) levelData[a] = 99;
			else levelData[a] = (byte)UnityEngine.Random.Range(1, 045);
			// Rolls that land in the gaps 9-10, 19-20, 25-30 or 35-40 become 0 and are rolled
			// again, at most twice. A cell can still end up as 0.
			if (levelData[a] >  8 && levelData[a] < 011) levelData[a] = 0;
			if (levelData[a] > 18 && levelData[a] < 021) levelData[a] = 0;
			if (levelData[a] > 24 && levelData[a] < 031) levelData[a] = 0;
			if (levelData[a] > 34 && levelData[a] < 041) levelData[a] = 0;
			if (levelData[a] == 0) levelData[a] = (byte)UnityEngine.Random.Range(1, 045);
			if (levelData[a] >  8 && levelData[a] < 011) levelData[a] = 0;
			if (levelData[a] > 18 && levelData[a] < 021) levelData[a] = 0;
			if (levelData[a] > 24 && levelData[a] < 031) levelData[a] = 0;
			if (levelData[a] > 34 && levelData[a] < 041) levelData[a] = 0;
			if (levelData[a] == 0) levelData[a] = (byte)UnityEngine.Random.Range(1, 045);
			if (levelData[a] >  8 && levelData[a] < 011) levelData[a] = 0;
			if (levelData[a] > 18 && levelData[a] < 021) levelData[a] = 0;
			if (levelData[a] > 24 && levelData[a] < 031) levelData[a] = 0;
			if (levelData[a] > 34 && levelData[a] < 041) levelData[a] = 0;

			int r = 0;

			// turn90 angle manipulation
			if (a > start && UnityEngine.Random.Range(0, 8) == 0 && levelData[a] >= 21 && levelData[a] <= 24) {
				a++;
				start++;
				r = UnityEngine.Random.Range(1, 5);
				if (r == 1) levelData[a] = 211;
				else if (r == 2) levelData[a] = 212;
				else if (r == 3) levelData[a] = 213;
				else levelData[a] = 214;
			}
			// turn 45 angle manipulation
			if (a > start && UnityEngine.Random.Range(0, 8) == 0 && levelData[a] >= 1 && levelData[a] <= 8) {
				a++;
				start++;
				r = UnityEngine.Random.Range(1, 9);
				if (r == 1) levelData[a] = 221;
				else if (r == 2) levelData[a] = 222;
				else if (r == 3) levelData[a] = 223;
				else if (r == 4) levelData[a] = 224;
				else if (r == 5) levelData[a] = 225;
				else if (r == 6) levelData[a] = 226;
				else if (r == 7) levelData[a] = 227;
				else levelData[a] = 228;
			// diamond/zzz manipulation
			} else if (a > start && UnityEngine.Random.Range(0, 16) == 0 && levelData[a] > 0 && levelData[a] < 9) {
				a++;
				start++;
				r = UnityEngine.Random.Range(1, 3);
				if (r == 1) levelData[a] = 200;
				else levelData[a] = 201;
			// special manipulation
			} else if (a > start && UnityEngine.Random.Range(0, 16) == 0) {
				// Only the listed tile values can take a special byte. The special byte is from
				// 101-108, 111-118 or 121-128, and it is always followed by a parameter byte of 0,
				// 2, 10 or 20.
				if (
					(levelData[a] >= 1 && levelData[a] <= 8) ||
					(levelData[a] >= 21 && levelData[a] <= 24) ||
					(levelData[a] >= 31 && levelData[a] <= 34) ||
					levelData[a] == 42 ||
					levelData[a] == 44
				) {
					a++;
					start++;
					r = UnityEngine.Random.Range(1, 4);
					if (r == 1) levelData[a] = (byte)UnityEngine.Random.Range(101, 109);
					else if (r == 2) levelData[a] = (byte)UnityEngine.Random.Range(111, 119);
					else levelData[a] = (byte)UnityEngine.Random.Range(121, 129);
					bool hack = false;
					if (levelData[a] >= 121 && levelData[a] <= 128) hack = true;
					a++;
					start++;
					r = UnityEngine.Random.Range(1, 5);
					if (r == 1) levelData[a] = 0;
					else if (r == 2) levelData[a] = 2;
					else if (r == 3) levelData[a] = 10;
					else levelData[a] = 20;
					// A special from 121 to 128 never keeps a parameter of 0; it is raised to 2.
					if (hack && levelData[a] == 0) levelData[a] = 2;
				}
			}
		}
		
		// import data
		int a0 = 2;
		int x = -1;
		int y = 0;
		int z = 0;
		// This pass reads the stream back in the same way LoadLevelFromString does, but it only
		// fills levelEditor and creates no objects. A byte below 100 moves to the next cell and
		// clears that cell's layers 1 and 2.
		while (x < (BOARD_H * BOARD_W)) {
			a0++;
			byte v = levelData[a0];
			if (v < 100) {
				x++;
				y = (x % BOARD_W);
				z = (x / BOARD_W);
				if (z >= BOARD_H) break;
				levelEditor[y,z,0] = v;
				levelEditor[y,z,1] = 0;
				levelEditor[y,z,2] = 0;
			}
			// A byte of 100 or more is stored as layer 1 of the current cell. A byte from 101 to
			// 128 also takes the byte after it as layer 2.
			if (v >= 100) levelEditor[y,z,1] = v;
			if (v >= 101 && v <= 128) {
				a0++;
				byte w = levelData[a0];
				levelEditor[y,z,2] = w;
			}
		}
	}
	// loads a level from string data (optimized for autosaved games)
	// returns error string to display
	public static string LoadLevelFromString(string lData)
	{
		string r = string.Empty;

		levelDataString = lData;

		// The saved text has the form "#ST<required><current>#<base64>#". Splitting it on '#'
		// gives four parts: an empty string, the header, the data and another empty string.
		string[] res = levelDataString.Split('#');
		
		if (res.Length != 4) {
			r = "Level parse error: incorrect data format";
			Debug.Log(r);
			return r;
		}
		if (res[1].Length != 4 || !res[1].StartsWith("ST")) {
			r = "Level parse error: incorrect header";
			Debug.Log(r);
			return r;
		}

		// The third header character is the minimum version needed. For example, with the header
		// ST23, a value of 2 loads only if levelThisVersionRequired is 2 or higher.
		levelVersionMinimal = res[1].Substring(2,1);
		if (Convert.ToInt32(levelVersionMinimal) > Convert.ToInt32(levelThisVersionRequired)) {
			r = "Level version error: version supported = " + levelThisVersionRequired + ", version required = " + levelVersionMinimal;
			Debug.Log(r);
			return r;
		}

		try {
			levelData = Convert.FromBase64String(res[2]);
		}
		catch (Exception e) {
			r = "Level parse error: decoding base64 data failed: " + e.Message;
			Debug.Log(r);
			return r;
		}

		// reset the level to make up for new generation
		ResetLevel();
		
		// import data
		int a0 = 0;
		int x = -1;
		int y = 0;
		int z = 0;

		levelStars[0] = levelData[a0++];	// star level
		levelStars[1] = levelData[a0++];	// first skin
		levelStars[2] = levelData[a0];		// top skin

		while (x < (BOARD_H * BOARD_W)) 
		{
			a0++;
			// reached EOF?
			if (a0 >= levelData.Length) break;
			// get next data point
			byte v = levelData[a0];

			// check for tile or not
			if (v < 100) {
				x++;
				y = (x % BOARD_W);
				z = (x / BOARD_W);
				if (z >= BOARD_H) break;
				levelEditor[y,z,0] = v;
			}

			// An object is created for every byte, whether it is a tile or a special. Specials use
			// the cell position of the last tile: x = -10 + 4*column and y = 14 - 4*row.
			GameObject newGo = CreateGameObject(v, new Vector3((-10 + (y * 4)),(14 - (z * 4)), 0));
			// add special
			if (v >= 100) levelEditor[y,z,1] = v;
			// add bugs
			if (v >= 101 && v <= 128) {
				a0++;
				byte w = levelData[a0];
				levelEditor[y,z,2] = w;
				Bug bugTemp = newGo.GetComponent<Bug>();
				// A parameter of 0 gives a bug that does not move and starts after 0.5. Any other
				// value sets Move to 2 and a delay of w*0.5, so 10 gives 5.
				if (w == 0) {
					bugTemp.Move = 0;
					bugTemp.StartDelay = 0.5f;
				} else {
					bugTemp.Move = 2;
					bugTemp.StartDelay = w*0.5f;
				}
			}
		}

		// reset Undo/Redo functionality
		if (UndoIndex == -1) {
			UndoIndex = 0;
			RedoIndex = 0;
			UndoRedo[0] = levelDataString;
		}

		return r;
	}

	private static void SetLevelBackground() {
		// A star level of 0 gives a grey background, and any other value gives a green one.
		if (levelStars[0] == 0) {
			board.renderer.material.SetColor("_Color", new Color(0.3125f, 0.3125f, 0.3125f, 1));
		} else {
			board.renderer.material.SetColor("_Color", new Color(0.078125f, 0.78125f, 0.078125f, 1));
		}
	}
	
	public static string SaveLevelToString() {
		levelData = new byte[1000];
		
		// Each version value must be a single character, or the header is no longer four
		// characters long and LoadLevelFromString rejects it.
		string r = "#ST" + levelThisVersionRequired + levelThisVersionCurrent;

		r += "#";

		int a=0;

		// star level
		levelData[a++] = levelStars[0];
		// first skin
		levelData[a++] = levelStars[1];
		// top skin
		levelData[a++] = levelStars[2];


		// Cells are written row by row, in the order the loaders read them back. A cell gets a
		// layer-1 byte only when that byte is 100 or more, and a layer-2 byte only for values from
		// 101 to 128.
		for (int y = 0; y < BOARD_H; y++) {
			for (int x = 0; x < BOARD_W; x++) {
				levelData[a++] = levelEditor[x,y,0];
				if (levelEditor[x,y,1] >= 100) levelData[a++] = levelEditor[x,y,1];
				if (levelEditor[x,y,1] >= 101 && levelEditor[x,y,1] <= 128) levelData[a++] = levelEditor[x,y,2];
			}
		}

		// Only the bytes actually written are encoded, not all 1000.
		byte[] exportData = new byte[a];

		Array.Copy(levelData, exportData, a);

		r += Convert.ToBase64String(exportData) + "#";

		return r;
	}
}
