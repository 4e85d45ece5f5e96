/*
 * Handles the end of a level. In editor preview it returns to the editor and turns the run's touch
 * count into the level's three star thresholds. In normal play it shows the finished screen, adds
 * the run's counters to lifetime stats, grades the run, records progress, checks every achievement
 * and saves. Progress and achievements live in indexed string slots read with GetSettingValue;
 * SetSettingValue returns the updated string, which is assigned back to its field. AchieveNotSet,
 * LevelsCompleted and AddAchieve read and write those same slots.
 */
using UnityEngine;

public partial class Game : MonoBehaviour {

	// ------------------------------------------------------------------------------------------------------------------------
	public static void LevelFinished ()
	{
		// Preview branch: the run just played becomes the benchmark, so the three thresholds are
		// the touch count, one more and two more.
		if (MODE == MODE_PREVIEW)
		{
			TileSelectedX = -1;
			ButtonChange = 2;
			SetViewMode(Game.MODE_EDITOR);
			// Clamping to 200 keeps s1+2 at most 202, which fits the byte cast below; 300 touches
			// would otherwise wrap to 46.
			if (Game.TotalTouches>200) Game.TotalTouches=200;
			// The count is captured before the level is reloaded and the thresholds are written
			// after it, so the stored values come from the run just played whatever the reload
			// resets.
			int s1=TotalTouches;
			LoadLevelFromString(levelDataString);
			levelStars[0] = (byte)(s1);
			levelStars[1] = (byte)(s1+1);
			levelStars[2] = (byte)(s1+2);
			SetLevelBackground();
		}
		else if (MODE == MODE_GAME)
		{
			// Game branch: starts the finished screen, sets the panel texture offset and the mode
			// counters for the circle animation.
			SetViewMode(MODE_FINISHED);
			panelCircleOffsetX = 0.5f;
			panelCircle.renderer.material.SetTextureOffset("_MainTex",new Vector2(panelCircleOffsetX,0.75f));
			ModeSetting = 15;
			moding = 3; // MOVE CIRCLE HIEROGLYPH
			starring = 0;
			
			// Adds this run's per-level counters to the lifetime totals that the achievement
			// checks below compare against.
			STAT_TOTAL_Bugs_Touched += TotalScarabs;
			STAT_TOTAL_Bugs_Saved += TotalFinishes;
			STAT_TOTAL_Ruins_Destroyed += TotalDecays;
			STAT_TOTAL_Gates_Touched += TotalGates;
			STAT_TOTAL_Turns_Touched += TotalTurns;
			STAT_TOTAL_Spheres_Holed += TotalSpheres;
			finishedStars = 0;
			
			// Grading with thresholds 5,6,7: 4 touches gives 4, 5 gives 3, 6 gives 2, 7 gives 1
			// and 8 or more leaves 0. Fewer touches than the first threshold is the only way to
			// reach 4.
			if (TotalTouches<levelStars[0]) finishedStars=4; else
			if (TotalTouches<=levelStars[0]) finishedStars=3; else
			if (TotalTouches<=levelStars[1]) finishedStars=2; else
			if (TotalTouches<=levelStars[2]) finishedStars=1;
			// && binds tighter than ||, so this is true for PackTab 2, or for PackTab 1 with
			// packSel 1.
			if (PackTab == 1 && packSel==1 || PackTab == 2) finishedStars = -1; // community packs dont show stars
			
			// Both -1 and 0 stars keep the stored value at "0".
			string strStar = "0";
			if (finishedStars<=0)
			{
				// no stars, just text
				while (true)
				{
					// The int overload of Random.Range excludes its upper bound, so this draws 1
					// to 3.
					int number = UnityEngine.Random.Range(1, 4);
					if (number == 1) textFinished="Not Bad!"; else
					if (number == 2) textFinished="Good!"; else
					if (number == 3) textFinished="Level Finished!";
					// Redraws until the text differs from the last one shown; each tier has at
					// least two texts, so a different one can always be drawn.
					if (textFinishedOld != textFinished) break;
				}				
			} else
			if (finishedStars==1)
			{
				strStar = "1";
				while (true)
				{
					int number = UnityEngine.Random.Range(1, 4);
					if (number == 1) textFinished="Good Job!"; else
					if (number == 2) textFinished="Well Done!"; else
					if (number == 3) textFinished="1 Falcon Victory!";
					if (textFinishedOld != textFinished) break;
				}				
			} else
			if (finishedStars==2)
			{
				strStar = "2";
				while (true)
				{
					int number = UnityEngine.Random.Range(1, 4);
					if (number == 1) textFinished="Great Job!"; else
					if (number == 2) textFinished="Great Work!"; else
					if (number == 3) textFinished="2 Falcons Victory!";
					if (textFinishedOld != textFinished) break;
				}				
			} else
			if (finishedStars==3)
			{
				strStar = "3";
				while (true)
				{
					// Upper bound 5 gives four possible texts for 3 stars.
					int number = UnityEngine.Random.Range(1, 5);
					if (number == 1) textFinished="Excellent Job!"; else
					if (number == 2) textFinished="Congratulations!"; else
					if (number == 3) textFinished="3 Falcons Victory!"; else
					if (number == 4) textFinished="Flawless Victory!";
					if (textFinishedOld != textFinished) break;
				}				
			} else
			if (finishedStars==4)
			{
				strStar = "4";
				while (true)
				{
					// Only two texts for 4 stars, drawn from 1 to 2.
					int number = UnityEngine.Random.Range(1, 3);
					if (number == 1) textFinished="Brilliant Job!"; else
					if (number == 2) textFinished="Unique Victory!";
					if (textFinishedOld != textFinished) break;
				}				
			}
			// Remembered so the next finish avoids repeating this text.
			textFinishedOld = textFinished;
			
			if (PackTab == 1)
			{
				int useLevSel = 0;
				if (packSel==1) {
					// packSel 1 maps to slots 0 to 4.
					useLevSel = (levSel-1);
				} else {
					// Later packs take 25 slots each after the first five: packSel 2 covers 5 to
					// 29, and packSel 3 with levSel 1 gives (1*25+5)+0 = 30.
					useLevSel = ((packSel-2)*25+5) + (levSel-1);
				}
				string str1 = Game.GetSettingValue(Game.SETTING_ORIG_Levels,(useLevSel));
				// A slot holding "0" to "4" is a finished level; it is only overwritten when the
				// new star count is higher, keeping the best result. Any other value is replaced
				// outright.
				if (str1=="0" || str1=="1" || str1=="2" || str1=="3" || str1=="4")
				{
					int i1 = System.Convert.ToInt32(str1);
					int i2 = System.Convert.ToInt32(strStar);
					if (i2>i1) Game.SETTING_ORIG_Levels = Game.SetSettingValue(Game.SETTING_ORIG_Levels,(useLevSel),strStar);
				} else {
					Game.SETTING_ORIG_Levels = Game.SetSettingValue(Game.SETTING_ORIG_Levels,(useLevSel),strStar);
				}
				// The following slot is set to "-" unless it already holds a finished result, so
				// replaying a level never lowers a later level's stars.
				string str3 = Game.GetSettingValue(Game.SETTING_ORIG_Levels,(useLevSel+1));
				if (str3!="0" && str3!="1" && str3!="2" && str3!="3" && str3!="4")
				{
					Game.SETTING_ORIG_Levels = Game.SetSettingValue(Game.SETTING_ORIG_Levels,(useLevSel+1),"-");
				}
	
			} else if (PackTab == 2)
			{
				// Community packs record only a "1" in column 3 of the pack's row, at the level's
				// zero-based position.
				Game.SETTING_Community_Packs[packSel-1,3] = Game.SetSettingValue(Game.SETTING_Community_Packs[packSel-1,3], (levSel-1), "1");
			}
			
			// achivements
			CalculateSettingsAndStats();
			// AddAchieve appends to displayAchieves from index 0, so the count is reset before any
			// checks run.
			achievCount = 0;
			achievTime = 0;
			// Each check runs only while its slot is not "1", so an achievement is granted once;
			// several thresholds in one family can be crossed and granted in the same finish.
			if (AchieveNotSet(0) && LevelsCompleted(0,4)) AddAchieve(0);
			if (AchieveNotSet(1) && CALCULATED_Levels_Finished>=10) AddAchieve(1);
			if (AchieveNotSet(2) && CALCULATED_3Falcons_Levels>=10) AddAchieve(2);
			if (AchieveNotSet(3) && STAT_TOTAL_Bugs_Saved>=10) AddAchieve(3);
			if (AchieveNotSet(4) && STAT_TOTAL_Bugs_Touched>=25) AddAchieve(4);
			if (AchieveNotSet(5) && LevelsCompleted(5,29)) AddAchieve(5);
			if (AchieveNotSet(6) && CALCULATED_Levels_Finished>=25) AddAchieve(6);
			if (AchieveNotSet(7) && CALCULATED_3Falcons_Levels>=25) AddAchieve(7);
			if (AchieveNotSet(8) && STAT_TOTAL_Bugs_Saved>=25) AddAchieve(8);
			if (AchieveNotSet(9) && STAT_TOTAL_Bugs_Touched>=50) AddAchieve(9);
			if (AchieveNotSet(10) && LevelsCompleted(30,54)) AddAchieve(10);
			if (AchieveNotSet(11) && CALCULATED_Levels_Finished>=50) AddAchieve(11);
			if (AchieveNotSet(12) && CALCULATED_3Falcons_Levels>=50) AddAchieve(12);
			if (AchieveNotSet(13) && STAT_TOTAL_Bugs_Saved>=75) AddAchieve(13);
			if (AchieveNotSet(14) && STAT_TOTAL_Bugs_Touched>=100) AddAchieve(14);
			if (AchieveNotSet(15) && LevelsCompleted(55,79)) AddAchieve(15);
			if (AchieveNotSet(16) && CALCULATED_Levels_Finished>=75) AddAchieve(16);
			if (AchieveNotSet(17) && CALCULATED_3Falcons_Levels>=75) AddAchieve(17);
			if (AchieveNotSet(18) && STAT_TOTAL_Bugs_Saved>=125) AddAchieve(18);
			if (AchieveNotSet(19) && STAT_TOTAL_Bugs_Touched>=250) AddAchieve(19);
			if (AchieveNotSet(20) && LevelsCompleted(80,104)) AddAchieve(20);
			if (AchieveNotSet(21) && CALCULATED_Levels_Finished>=100) AddAchieve(21);
			if (AchieveNotSet(22) && CALCULATED_3Falcons_Levels>=100) AddAchieve(22);
			if (AchieveNotSet(23) && STAT_TOTAL_Bugs_Saved>=175) AddAchieve(23);
			if (AchieveNotSet(24) && STAT_TOTAL_Bugs_Touched>=500) AddAchieve(24);
			if (AchieveNotSet(25) && STAT_TOTAL_Gates_Touched>=25) AddAchieve(25);
			if (AchieveNotSet(26) && STAT_TOTAL_Gates_Touched>=50) AddAchieve(26);
			if (AchieveNotSet(27) && STAT_TOTAL_Gates_Touched>=100) AddAchieve(27);
			if (AchieveNotSet(28) && STAT_TOTAL_Gates_Touched>=250) AddAchieve(28);
			if (AchieveNotSet(29) && STAT_TOTAL_Gates_Touched>=500) AddAchieve(29);
			if (AchieveNotSet(30) && STAT_TOTAL_Turns_Touched>=25) AddAchieve(30);
			if (AchieveNotSet(31) && STAT_TOTAL_Turns_Touched>=50) AddAchieve(31);
			if (AchieveNotSet(32) && STAT_TOTAL_Turns_Touched>=100) AddAchieve(32);
			if (AchieveNotSet(33) && STAT_TOTAL_Turns_Touched>=250) AddAchieve(33);
			if (AchieveNotSet(34) && STAT_TOTAL_Turns_Touched>=500) AddAchieve(34);
			if (AchieveNotSet(35) && STAT_TOTAL_Ruins_Destroyed>=25) AddAchieve(35);
			if (AchieveNotSet(36) && STAT_TOTAL_Ruins_Destroyed>=50) AddAchieve(36);
			if (AchieveNotSet(37) && STAT_TOTAL_Ruins_Destroyed>=100) AddAchieve(37);
			if (AchieveNotSet(38) && STAT_TOTAL_Ruins_Destroyed>=250) AddAchieve(38);
			if (AchieveNotSet(39) && STAT_TOTAL_Ruins_Destroyed>=500) AddAchieve(39);
			if (AchieveNotSet(40) && STAT_TOTAL_Spheres_Holed>=5) AddAchieve(40);
			if (AchieveNotSet(41) && STAT_TOTAL_Spheres_Holed>=10) AddAchieve(41);
			if (AchieveNotSet(42) && STAT_TOTAL_Spheres_Holed>=25) AddAchieve(42);
			if (AchieveNotSet(43) && STAT_TOTAL_Spheres_Holed>=50) AddAchieve(43);
			if (AchieveNotSet(44) && STAT_TOTAL_Spheres_Holed>=100) AddAchieve(44);
			if (AchieveNotSet(45) && STAT_TOTAL_Restarts>=10) AddAchieve(45);
			if (AchieveNotSet(46) && STAT_TOTAL_Restarts>=100) AddAchieve(46);
			if (AchieveNotSet(47) && STAT_TOTAL_Restarts>=250) AddAchieve(47);
			if (AchieveNotSet(48) && STAT_TOTAL_Restarts>=500) AddAchieve(48);
			if (AchieveNotSet(49) && STAT_TOTAL_Restarts>=1000) AddAchieve(49);
			if (AchieveNotSet(50) && STAT_TOTAL_Pauses>=10) AddAchieve(50);
			if (AchieveNotSet(51) && STAT_TOTAL_Pauses>=100) AddAchieve(51);
			if (AchieveNotSet(52) && STAT_TOTAL_Pauses>=250) AddAchieve(52);
			if (AchieveNotSet(53) && STAT_TOTAL_Pauses>=500) AddAchieve(53);
			if (AchieveNotSet(54) && STAT_TOTAL_Pauses>=1000) AddAchieve(54);
			if (AchieveNotSet(55) && STAT_TOTAL_Minutes>=120) AddAchieve(55);
			if (AchieveNotSet(56) && STAT_TOTAL_Minutes>=240) AddAchieve(56);
			if (AchieveNotSet(57) && STAT_TOTAL_Minutes>=480) AddAchieve(57);
			if (AchieveNotSet(58) && STAT_TOTAL_Minutes>=960) AddAchieve(58);
			if (AchieveNotSet(59) && STAT_TOTAL_Minutes>=1920) AddAchieve(59);
			if (AchieveNotSet(60) && CALCULATED_4Falcons_Levels>=1) AddAchieve(60);
			if (AchieveNotSet(61) && CALCULATED_4Falcons_Levels>=2) AddAchieve(61);
			if (AchieveNotSet(62) && CALCULATED_4Falcons_Levels>=4) AddAchieve(62);
			if (AchieveNotSet(63) && CALCULATED_4Falcons_Levels>=8) AddAchieve(63);
			if (AchieveNotSet(64) && CALCULATED_4Falcons_Levels>=16) AddAchieve(64);
			// Achievement ids jump from 64 to 85; only the ids listed here are granted by this
			// method.
			if (AchieveNotSet(85) && CALCULATED_Levels_Finished>=200) AddAchieve(85);
			if (AchieveNotSet(86) && CALCULATED_Levels_Finished>=400) AddAchieve(86);
			if (AchieveNotSet(87) && CALCULATED_Levels_Finished>=800) AddAchieve(87);
			if (AchieveNotSet(88) && CALCULATED_Levels_Finished>=1600) AddAchieve(88);
			if (AchieveNotSet(89) && STAT_TOTAL_Bugs_Touched>=1000) AddAchieve(89);
			if (AchieveNotSet(90) && STAT_TOTAL_Bugs_Saved>=400) AddAchieve(90);
			if (AchieveNotSet(91) && STAT_TOTAL_Bugs_Saved>=800) AddAchieve(91);
			if (AchieveNotSet(92) && STAT_TOTAL_Bugs_Saved>=1600) AddAchieve(92);
			if (AchieveNotSet(93) && STAT_TOTAL_Bugs_Saved>=3200) AddAchieve(93);
			if (AchieveNotSet(94) && STAT_TOTAL_Bugs_Touched>=8000) AddAchieve(94);
			if (AchieveNotSet(95) && LevelsCompleted(5,5)) AddAchieve(95);
			if (AchieveNotSet(96) && LevelsCompleted(30,30)) AddAchieve(96);
			if (AchieveNotSet(97) && LevelsCompleted(31,31)) AddAchieve(97);
			if (AchieveNotSet(98) && LevelsCompleted(55,55)) AddAchieve(98);
			if (AchieveNotSet(99) && LevelsCompleted(80,80)) AddAchieve(99);
			// Saving after the checks stores both the level progress and the newly set achievement
			// slots.
			SaveSettingsAndStats();
			if (SETTING_Sound==true) Game.audioCaption.Play();
		}
	}
	
	private static bool AchieveNotSet(int idx)
	{
		// Any value other than "1", including an unset slot, counts as not yet earned.
		return Game.GetSettingValue(SETTING_Achievements,idx) != "1";
	}
	private static bool LevelsCompleted(int iFrom, int iTo)
	{
		// The range is inclusive; if iFrom is greater than iTo the loop does not run and the
		// result is true.
		for (int i=iFrom; i<=iTo; i++)
		{
			string str1 = Game.GetSettingValue(SETTING_ORIG_Levels,i);
			// "-" and any other non-digit value mean the level has not been finished, so one such
			// slot fails the whole range.
			if (str1!="0" && str1!="1" && str1!="2" && str1!="3" && str1!="4")
			{
				return false;
			}
		}
		return true;
	}
	private static void AddAchieve(int idx)
	{
		// Records the id for display, then marks its slot as earned.
		displayAchieves[achievCount++] = idx;
		Game.SETTING_Achievements = Game.SetSettingValue(Game.SETTING_Achievements,idx,"1"); // max 99
	}
	// ------------------------------------------------------------------------------------------------------------------------
	private bool hierNumberAvailable(int num)
	{
		// A number is unavailable if it matches any of the six stored hier numbers.
		if (num==hierNumber || num==hierNumber1 || num==hierOppNumber || num==hierOppNumber1 || num==hierRndNumber || num==hierRndNumber1) return false;
		return true;
	}
}
