/*
 * Holds the static state of the Game MonoBehaviour: the current screen mode and its codes, dialog
 * and online-form flags, search and download buffers, saved settings and statistics, the
 * achievement and built-in level tables, the editor board arrays, and references to prefabs, audio
 * sources and scene objects. Every field is static, so all Game components share one copy, and a
 * value stays set after a component is destroyed. Several initializers read fields declared above
 * them, such as the page counts and the board arrays. C# runs the static initializers of one file
 * in textual order, so those fields must stay below the values they read.
 */
using System;
using UnityEngine;

public partial class Game : MonoBehaviour
{
    public static bool DEVELOPMENT = false;
    /// <summary>
    /// MODE starts at 0, which matches none of the MODE_ codes below, so any check against a named
    /// mode is false until MODE is first assigned.
    /// </summary>
    public static int MODE = 0;
    /// <summary>
    /// The mode codes are plain public static ints, not const, so any code can reassign them. The
    /// play-side codes run 1 to 6 and the menu-side codes run 11 to 15, and no name here uses 7 to
    /// 10.
    /// </summary>
    public static int MODE_EDITOR = 1;
    public static int MODE_PREVIEW = 2;
    public static int MODE_GAME = 3;
    public static int MODE_FINISHED = 4;
    public static int MODE_PAUSE = 5;
    public static int MODE_PREGAME = 6;
    public static int MODE_MENU = 11;
    public static int MODE_PACK_SELECT = 12;
    public static int MODE_LEVEL_SELECT = 13;
    public static int MODE_ACHIEVS = 14;
    public static int MODE_PACK_SEARCH = 15;
    /// <summary>
    /// These two flags are separate from the integer MODE, so they hold their value whatever MODE
    /// is set to.
    /// </summary>
    public static bool MODE_ACHIEVS_Stats = false;
    public static bool MODE_ACHIEVS_Topchart = false;

    private static int changeMode = 0;

    public static float pausing = 0;
    private static float pauseBlink = -2;
    private static int pauseBlinkCount = 0;
    public static int ModeSetting = 0;
    public static float moding = 1;
    public static int PackTab = 1;
    /// <summary>
    /// Boolean here is System.Boolean, the same type as bool, which the using of System brings in.
    /// </summary>
    private static Boolean Packsubs = false;

    //Dialog modes
    private static bool DIALOG = false;
    private static int DialogType = 0;
    private static int DialogParam = 0;
    /// <summary>
    /// Caption and text start as empty strings rather than null, so string members such as Length
    /// work on them before the first assignment.
    /// </summary>
    private static string DialogCaption = string.Empty;
    private static string DialogText = string.Empty;
    
    /// <summary>
    /// Each form and online activity has its own flag, and nothing in these declarations makes them
    /// exclusive, so several can be true at the same moment.
    /// </summary>
    private static bool NAMEFORM = false;
    private static bool SEARCHFORM = false;
    private static bool RATINGFORM = false;
    private static bool RATING = false;
    /// <summary>
    /// The star count starts at 0 and is a plain int, so the declaration itself puts no limit on
    /// its range.
    /// </summary>
    private static int RatingStars = 0;
    private static bool INBOX = false;
    private static bool PUBLISHING = false;
    private static bool TOPCHARTING = false;
    private static bool DOWNLOADING = false;
    private static string Name1 = string.Empty;
    private static string Name2 = string.Empty;

    /// <summary>
    /// The server base address is a single private static string, so a change here reaches every
    /// use inside the class at once.
    /// </summary>
    private static string wwwDataServerUrl = "http://www.jalteto.com/";
    /// <summary>
    /// The four wwwData message fields (number, caption, text, link) have the same parts as the
    /// STAT_LAST_MSG_ fields further down.
    /// </summary>
    private static int wwwDataMsgNum = 0;
    private static string wwwDataMsgCaption = string.Empty;
    private static string wwwDataMsgText = string.Empty;
    private static string wwwDataMsgUrl = string.Empty;

    private static int SearchStatus = 0;
    private static int SearchOrder = 0;
    private static string SearchString = string.Empty;
    /// <summary>
    /// The pack ID and number are held as strings with the value "0", not as ints, so any
    /// arithmetic on them needs a parse first.
    /// </summary>
    private static string DownloadPackID = "0";
    private static string DownloadPackNum = "0";
    /// <summary>
    /// The result grid is 100 rows by 8 columns, 800 cells in all. As elements of a string array,
    /// the cells start as null, not as empty strings, until they are filled.
    /// </summary>
    private static string[,] SEARCH_RESULTS = new string[100, 8]; //[ID,CAPTION,AUTHOR,RATING,DOWNLOADS,LEVELS_COUNT,VERSION,DATA]
    /// <summary>
    /// SEARCH_TOTAL is 0 at start, and searchPages below is computed from this starting value.
    /// </summary>
    private static int SEARCH_TOTAL = 0;
    public static float SEARCH_DELAY = 0;

    public static bool IsMobile = false;
    public static bool INAPP_COMMUNITY = false;
    public static bool SETTING_Sound = true;
    public static bool SETTING_Music = true;
    public static string SETTING_Achievements = string.Empty;
    public static string SETTING_ORIG_Levels = string.Empty;
    public static int SETTING_Editor_Packs_Count = 0;
    /// <summary>
    /// Capacity is fixed at 100 rows when the class is initialized. Cells start null, so a row past
    /// SETTING_Editor_Packs_Count holds no data.
    /// </summary>
    public static string[,] SETTING_Editor_Packs = new string[100, 5]; //Caption,Levels_Count,0:levels_version,1:Last_Played_Time,2:LEVELS(num0a,num0b,num0c,num0d,...)
    /// <summary>
    /// The community count starts at 5, while the editor count starts at 0. Both arrays have room
    /// for 100 rows whatever the count says.
    /// </summary>
    public static int SETTING_Community_Packs_Count = 5;
    /// <summary>
    /// This array is one column wider than SETTING_Editor_Packs because of the leading ID column.
    /// </summary>
    public static string[,] SETTING_Community_Packs = new string[100, 6]; //ID,Caption,Levels_Count,0:levels_version,1:Last_Played_Time,2:LEVELS(num0a,num0b,num0c,num0d,...)
    public static string SETTING_Community_Packs_Rated = string.Empty;
    public static string SETTING_Community_Packs_Downloaded = string.Empty;
    public static int SETTING_PUBLISH_ID = 0;

    public static int STAT_LAST_MSG_NUM = 0;
    public static int STAT_LAST_MSG_READ = 0;
    public static String STAT_LAST_MSG_CAPTION = string.Empty;
    public static String STAT_LAST_MSG_TEXT = string.Empty;
    public static String STAT_LAST_MSG_URL = string.Empty;
    /// <summary>
    /// Thirty slots are allocated, and each starts null until a chart string is stored in it.
    /// </summary>
    public static String[] STAT_LAST_TOPCHART = new string[30]; //ID1$Caption1$Author1$Downloads1$ID2...

    /// <summary>
    /// The lifetime counters are 32-bit ints, so each one can reach at most 2,147,483,647.
    /// </summary>
    public static int STAT_TOTAL_Bugs_Touched = 0;
    public static int STAT_TOTAL_Bugs_Saved = 0;
    public static int STAT_TOTAL_Ruins_Destroyed = 0;
    public static int STAT_TOTAL_Gates_Touched = 0;
    public static int STAT_TOTAL_Turns_Touched = 0;
    public static int STAT_TOTAL_Spheres_Holed = 0;
    public static int STAT_TOTAL_Restarts = 0;
    public static int STAT_TOTAL_Pauses = 0;
    /// <summary>
    /// The play-time descriptions in DATA_Achievements are in hours. Two hours is 120 of these
    /// minutes, and 32 hours is 1920.
    /// </summary>
    public static int STAT_TOTAL_Minutes = 0; //Changed Every Minute
    public static int STAT_LAST_Minutes = 0;
    /// <summary>
    /// These TMP_ fields are private work values that sit next to the public STAT_ counters. All
    /// three start at 0.
    /// </summary>
    private static int TMP_LAST_MINUTE = 0;
    private static int TMP_LAST_SCORE_CHECK_TIME = 0;
    private static int TMP_LAST_SCORE_CHECK_VALUE = 0;

    /// <summary>
    /// The CALCULATED_ fields start at 0 and are held apart from the STAT_TOTAL_ counters, so they
    /// stay 0 until something assigns them.
    /// </summary>
    public static int CALCULATED_Levels_Finished = 0;
    public static int CALCULATED_1Falcon_Levels = 0;
    public static int CALCULATED_2Falcons_Levels = 0;
    public static int CALCULATED_3Falcons_Levels = 0;
    public static int CALCULATED_4Falcons_Levels = 0;
    public static int CALCULATED_TOTAL_FALCONS = 0;
    public static int CALCULATED_TOTAL_ACHIEVS = 0;
    public static int CALCULATED_TOTAL_ACHIEVS_COUNT = 0;
    /// <summary>
    /// The table has ten entries: each even position is 0, and the odd positions hold 5, 25, 25, 25
    /// and 25. Those odd positions add up to 105, the number of strings in DATA_ORIG_Levels.
    /// </summary>
    public static int[] CALCULATED_LEVELS_IN_PACK = { 0, 5, 0, 25, 0, 25, 0, 25, 0, 25 };

    /// <summary>
    /// These Total counters are separate fields from the STAT_TOTAL_ counters above, and each
    /// starts at 0 on its own.
    /// </summary>
    public static int TotalTouches = 0;
    public static int TotalScarabs = 0;
    public static int TotalTurns = 0;
    public static int TotalFinishes = 0;
    public static int TotalDecays = 0;
    public static int TotalGates = 0;
    public static int TotalSpheres = 0;


    /// <summary>
    /// The 100 here matches both the 200 strings of DATA_Achievements, read as 100 caption and
    /// description pairs, and the 100 values of DATA_Achievement_Points.
    /// </summary>
    private static int TOTAL_Achievements = 100;
    private static int achievPage = 1;
    /// <summary>
    /// The cast to float before the division matters. Here Ceiling(100 / 5.0) gives 20 pages. For a
    /// total of 6, integer division would give 1, while this form gives Ceiling(1.2) = 2. The
    /// result is computed once, at initialization, so a later change to TOTAL_Achievements does not
    /// update it.
    /// </summary>
    private static int achievPages = (int)Math.Ceiling((float)TOTAL_Achievements / 5);
    private static int packOrigPage = 1;
    private static int packCommunityPage = 1;
    private static int packEditorPage = 1;
    /// <summary>
    /// The starting value 5 equals the number of names in DATA_ORIG_Packs.
    /// </summary>
    private static int packOrigTotal = 5;
    private static int packCommunityTotal = 1;
    private static int packEditorTotal = 1;
    /// <summary>
    /// Each page count is fixed when the class is initialized: 5 packs give Ceiling(5/5.0) = 1
    /// page, and 1 pack gives Ceiling(1/5.0) = 1 page. When a total changes, its page count has to
    /// be set again by hand.
    /// </summary>
    private static int packOrigPages = (int)Math.Ceiling((float)packOrigTotal / 5);
    private static int packCommunityPages = (int)Math.Ceiling((float)packCommunityTotal / 5);
    private static int packEditorPages = (int)Math.Ceiling((float)packEditorTotal / 5);
    private static int searchPage = 1;
    /// <summary>
    /// Because SEARCH_TOTAL is 0 here, searchPages starts at Ceiling(0/5.0) = 0, not 1.
    /// </summary>
    private static int searchPages = (int)Math.Ceiling((float)SEARCH_TOTAL / 5);

    private static string packNameSel = string.Empty;
    /// <summary>
    /// packSel and levSel are both 0 at start, the first index of a zero-based array.
    /// </summary>
    private static int packSel = 0;
    private static int levSel = 0;
    private static float plantZ = 40.0F;

    private static string levelCURRENT = string.Empty;
    /// <summary>
    /// textFinished and textFinishedOld are a pair of strings that start equal, both empty.
    /// </summary>
    private static string textFinished = string.Empty;
    private static string textFinishedOld = string.Empty;

    /// <summary>
    /// The entries come in pairs: index 2*i is the caption of achievement i and 2*i+1 is its
    /// description. For example, i = 5 gives "Lost Oasis" at index 10 and its description at index
    /// 11. The list holds 100 pairs, and any entry added or removed shifts every later pair.
    /// </summary>
    private static string[] DATA_Achievements = {
        "Tutorial Wisdom", "Complete tutorial levels.",
        "Leveler Novice", "Finish 10 levels total.",
        "Horus Novice", "Finish 10 levels with 3    victory.",
        "Savier Novice", "Lead 10 Scarabs to safety.",
        "Touch Novice", "Touch Scarabs 25 times.",

        "Lost Oasis", "Complete Lost Oasis level pack.",
        "Leveler Apprentice", "Finish 25 levels total.",
        "Horus Apprentice", "Finish 25 levels with 3    victory.",
        "Savier Apprentice", "Lead 25 Scarabs to safety.",
        "Touch Apprentice", "Touch Scarabs 50 times.",

        "Mystery Ruins", "Complete Mystery Ruins level pack.",
        "Leveler Adept", "Finish 50 levels total.",
        "Horus Adept", "Finish 50 levels with 3    victory.",
        "Savier Adept", "Lead 75 Scarabs to safety.",
        "Touch Adept", "Touch Scarabs 100 times.",

        "Ancient Stones", "Complete Ancient Stones level pack.",
        "Leveler Expert", "Finish 75 levels total.",
        "Horus Expert", "Finish 75 levels with 3    victory.",
        "Savier Expert", "Lead 125 Scarabs to safety.",
        "Touch Expert", "Touch Scarabs 250 times.",

        "Golden Scarab", "Complete Golden Scarab level pack.",
        "Leveler Master", "Finish 100 levels total.",
        "Horus Master", "Finish 100 levels with 3    victory.",
        "Savier Master", "Lead 175 Scarabs to safety.",
        "Touch Master", "Touch Scarabs 500 times.",

        "Gatekeeper Novice","Open/close gate 25 times.",
        "Gatekeeper Apprentice","Open/close gate 50 times.",
        "Gatekeeper Adept","Open/close gate 100 times.",
        "Gatekeeper Expert","Open/close gate 250 times.",
        "Gatekeeper Master", "Open/close gate 500 times.",

        "Turn Novice", "Rotate turns 25 times.",
        "Turn Apprentice", "Rotate turns 50 times.",
        "Turn Adept", "Rotate turns 100 times.",
        "Turn Expert", "Rotate turns 250 times.",
        "Turn Master", "Rotate turns 500 times.",

        "Destroyer Novice", "Destroy 25 ruins.",
        "Destroyer Apprentice", "Destroy 50 ruins.",
        "Destroyer Adept", "Destroy 100 ruins.",
        "Destroyer Expert", "Destroy 250 ruins.",
        "Destroyer Master", "Destroy 500 ruins.",

        "Ballpusher Novice", "Push 5 stone balls to holes.",
        "Ballpusher Apprentice", "Push 10 stone balls to holes.",
        "Ballpusher Adept", "Push 25 stone balls to holes.",
        "Ballpusher Expert", "Push 50 stone balls to holes.",
        "Ballpusher Master", "Push 100 stone balls to holes.",

        "Restarting Rookie", "Restart levels 10 times.",
        "Restarting Apprentice", "Restart levels 100 times.",
        "Restarting Adept", "Restart levels 250 times.",
        "Restarting Expert", "Restart levels 500 times.",
        "Restarting Master", "Restart levels 1000 times.",

        "Relaxing Rookie", "Pause levels 10 times.",
        "Relaxing Apprentice", "Pause levels 100 times.",
        "Relaxing Adept", "Pause levels 250 times.",
        "Relaxing Expert", "Pause levels 500 times.",
        "Relaxing Master", "Pause levels 1000 times.",

        "Passionate Gamer 1", "Play for 2 hours total.",
        "Passionate Gamer 2", "Play for 4 hours total.",
        "Passionate Gamer 3", "Play for 8 hours total.",
        "Passionate Gamer 4", "Play for 16 hours total.",
        "Passionate Gamer 5", "Play for 32 hours total.",

        "Smart Gamer Basic", "Solve 1 level better than author.",
        "Smart Gamer Turbo", "Solve 2 levels better than author.",
        "Smart Gamer Mega", "Solve 4 levels better than author.",
        "Smart Gamer Giga", "Solve 8 levels better than author.",
        "Smart Gamer Elite", "Solve 16 levels better than author.",
        "Game Reviewer", "Rate our game on Store.",
        "Ancient Community", "Buy Community Access.",
        "Ancient downloader 1", "Download 1 community pack.",
        "Ancient Uploader 1", "Upload 1 community pack.",
        "Community Reviewer 1", "Review 1 community pack.",
        "Ancient downloader 2", "Download 2 community packs.",
        "Ancient downloader 3", "Download 4 community packs.",
        "Ancient downloader 4", "Download 8 community packs.",
        "Ancient downloader 5", "Download 16 community packs.",
        "Ancient downloader 6", "Download 32 community packs.",
        "Ancient Uploader 2", "Upload 2 community packs.",
        "Ancient Uploader 3", "Upload 3 community packs.",
        "Ancient Uploader 4", "Upload 5 community packs.",
        "Ancient Uploader 5", "Upload 7 community packs.",
        "Ancient Uploader 6", "Upload 9 community packs.",
        "Ancient Reviewer 2", "Review 2 community packs.",
        "Ancient Reviewer 3", "Review 4 community packs.",
        "Ancient Reviewer 4", "Review 8 community packs.",
        "Ancient Reviewer 5", "Review 16 community packs.",
        "Ancient Reviewer 6", "Review 32 community packs.",
        "Leveler Turbo", "Finish 200 levels total.",
        "Leveler Mega", "Finish 400 levels total.",
        "Leveler Giga", "Finish 800 levels total.",
        "Leveler Elite", "Finish 1600 levels total.",
        "Touch Turbo", "Touch Scarabs 1000 times.",
        "Savier Turbo", "Lead 400 Scarabs to safety.",
        "Savier Mega", "Lead 800 Scarabs to safety.",
        "Savier Giga", "Lead 1600 Scarabs to safety.",
        "Savier Elite", "Lead 3200 Scarabs to safety.",
        "Touch Elite", "Touch Scarabs 8000 times.",
        
        "Turns Unlocked", "Can use Turns in Editor.",
        "Ruins Unlocked", "Can use Ruins in Editor.",
        "Diamonds Unlocked", "Can use Diamonds in Editor.",
        "Stones Unlocked", "Can use Stone balls in Editor.",
        "Goldens Unlocked", "Can use Golden Scarabs in Editor.",
    };
    /// <summary>
    /// The table holds 100 values, one per caption pair in DATA_Achievements, in the same order, so
    /// the two counts line up with TOTAL_Achievements. For example, position 0 is 10 for "Tutorial
    /// Wisdom" and position 5 is 20 for "Lost Oasis", while the last five unlock entries are worth
    /// 1 each. An insertion in one table without the other misaligns every later entry.
    /// </summary>
    private static int[] DATA_Achievement_Points = { 
        10,
        5, 5, 5, 5,
        20,
        10, 10, 10, 10,
        30,
        15, 15, 15, 20,
        40,
        20, 20, 20, 30,
        50,
        25, 25, 25, 60,
        5, 10, 25, 50, 75, 
        5, 10, 25, 50, 75,
        5, 10, 25, 50, 75,
        5, 10, 25, 50, 75,
        5, 10, 15, 20, 25,
        5, 10, 15, 20, 25,
        5, 10, 15, 20, 25,
        25, 50, 
        100, 200, 400, 
        40, 80, 
        20, 40, 
        30, 30, 40, 50, 60, 70, 
        60, 
        80, 100, 120, 140, 
        50, 60, 70, 80, 90, 50, 
        100, 150, 200, 
        100, 50, 100, 150, 200, 200,

        1, 1, 1, 1, 1
    }; 

    /// <summary>
    /// The five built-in pack names; their count matches packOrigTotal.
    /// </summary>
    private static string[] DATA_ORIG_Packs = { "Tutorial", "Lost Oasis", "Mystery Ruins", "Ancient Stones", "Golden Scarab" };
    /// <summary>
    /// Holds 105 level strings, each starting with "#ST11#" and ending with "#". 105 is the sum 5 +
    /// 25 + 25 + 25 + 25 of the odd positions of CALCULATED_LEVELS_IN_PACK, so adding or removing a
    /// level puts the two tables out of step.
    /// </summary>
    private static string[] DATA_ORIG_Levels = {
        "#ST11#AAAAAAAAAAAAAAAAAAAAAAAAYwAAAAADBwAAAAAHAAAAAAABaAAAAAAAAAAAAAAAAAAAAAA=#",
        "#ST11#AAAAAAAAAAAAAAAAAAAAAAAAA2YKAAAAAAAFAAAAAAADAAAAACkFAAAAAGMAAAAAAAAAAAA=#",
        "#ST11#AAAAAAAAAAAAAGMGKgUAAAACAAIAAAADcgAGCAAAAAAAAAAAYwQqAQAAAAIABQAAAARoAAEHAA==#",
        "#ST11#AAAAAAAAAAAAAAAAAAAAAAAABQAAAGMpBAgDAAAAAQAIaAIAAAAAAAAAAAAAAAAAAAAAAAA=#",
        "#ST11#AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAYwdvAgUBAmcCYwAIBAcIAAAAAAAAAAAAAAAAAA==#",
        "#ST11#CgsMAAAAAAAAAQIX1QgEYwZwACoCHxEY0wUiFdYFF9UV1AMiCyIFAQEX1hXTAhXWBAgFBwEX1AUAAAAAAAA=#",
        "#ST11#CgsMICEV0xbUICEfIgQGHyIBAAAAAAcCZgAY0wAAF9VjARXWAAAY1AUGAAAAAAMgIQgBICEfIhjVF9YfIg==#",
        "#ST11#Dg8QFdRjF9QW1WMX1gAgCAMhAAAHAAAGAAADAAAIAAAfBQQiAAABAAAHABbUBHIAAAADcgAV1hXTF9YW1RXWFtMY1A==#",
        "#ST11#AgMEF9MAAAAAFtYAAAIIAAAGKggHKgMFAGNjAAQDAAcEAAEEISIfIgcBAgAABQMABXIAAAACaAAA#",
        "#ST11#BQYHGNMV1BbTF9YV1BjTFtYX1QIIBGMGAwQBKgYHAAEFAgAGAAAGAwQiIAEHAmcAASEfBSoqABXWF9QY0xXWF9MY1Q==#",
        "#ST11#FhcYAGMAAGMAAAQgIQcAAAAfIgAAAAIgIQgAAAMfIgEAAAAgIQAAAAQfIgcAAAdyAAAACHIAAA==#",
        "#ST11#AwQFGNQX0xXUFtUV1hfTFdMY1QMHASEX1BXWBQMV1QYV1hfTFtUV1BbWCAUIIQIhAwgW1AMFZwAIBgcEFdYGBWMDCBjTBQQW1Q==#",
        "#ST11#DA0OAGMAAGMAICICBSEhHyIW0xjVHyIACBfUFdYFAAADGNYW1QYAICEX1RXWICEfHwEGISIABnIAAAAGcgAA#",
        "#ST11#AgMEFtVjCAEEFdQX0wAAAAYX0xXUAgMCBRXWF9MDZgAABRbUF9UDBgcDB3EAFtYEAAAFF9UV0wIFCAcAGNUX1GMDBQQW1A==#",
        "#ST11#CAkKAGMAAGMAAAEHBQIAYwgFCAdjAAMSEgYAAAgSEgUACGUAAgEECANxAAAGAgMFAAABcgAAAAZoAAA=#",
        "#ST11#FxgZDAAFZgAIZgAACwAACAIAAGMIICEHYwAAHyIAAAAAAwcAAGMBBwMHYwAABggAABIAAnIABnIAAAw=#",
        "#ST11#DxARAGMACHAAAAAEAgYEAAAIAAApAQZxAAUAYwQAAAcAYwcAAAQAACkEA3EAAgUIBAAAAGMAB3IAAAA=#",
        "#ST11#CAkKBgFnAAAACGUABgMAAAAABQIEcQAAAARvAAgGAAAAAAQFBwQGBQYBC2NjCwQEEWNjEgEHAgYHBgM=#",
        "#ST11#BQYHFtYY02NjFtYY0wIX1AQFAwIHEgYW1AwpAxjUBQIHBAURCwsRBQcBCAQFBgAAAgMAAAdvAAMEKgMCcQA=#",
        "#ST11#CQoLAAFjYwUABiEGAiADBx8AACIFAwUAAAUHBwIAAAIIASAAACEBBSIBAx8DAAYEcgAFcgAHAA==#",
        "#ST11#CwwNAmUAAQMCCAEABAYEAQAAAAcGAABjBQMFB2MAACkpAAAAAAECAAAABQcIBAADBykpAQRxAA==#",
        "#ST11#BQYHCAUGAwgEBGMIBGMFKgcqByoIASoBKgQqKgMqBioIASoFKgQqCAIBAwUIBGgAARISBgVyAA==#",
        "#ST11#DA0OAAhmAAAACHAAABEHEgsGCwsIBwIDEgMFY2MFBgEHY2MHAhEIBwQFCwwEDBIHEQAIaAAAAAVyAAA=#",
        "#ST11#Dg8QYwUEAQNjYwEIBQhjYwgDBwFjAAMHAgYAB3IAAgUECAZyACkHcgADAQVyACkCKQdyAAZyACkDCAIpKQgF#",
        "#ST11#ERITAwgY1QNmAAchBAcV1ggABgYX1QIGAAcDFtQGAAADAiACBQAGAx8HBgAIBHIKAAAAAAUfBGNjBCI=#",
        "#ST11#DQ4PYwMBBgEHYwYDAggDYwUEBQIBYwIIAQcDaABjBgQIBmgAKQADAgZoACkAAAgFaAApBwAABWgAKQIDAA==#",
        "#ST11#FxgZFdMY1hbVFdQW0xXVYwYCAwRjAAsIByoAAB8fAAAAAB8fAAAAAAYIBwQACHIABSkpAwdyABfTBgEIAhbT#",
        "#ST11#DA0OAABjYwAAAAABAwAAAAIDAgEAKSAY1RXUISkHHxXTFtYiBgAFCAUCAAADAAAHAAABaAAAAAVoAAA=#",
        "#ST11#CgsMAABjYwAAB28AAQgBBQdxAAUABgcAAwEAY2MABgRvAAgCBQIDcQAIAAcEAAICAGNjAAcGbwAHAggHAXEA#",
        "#ST11#ERITAWMAAGMCBABjYwAFAikHCCkDAAcY1hXVAwAABQgFAgAEAwYCBQcDAAUBAAYGcgAEB3IABHIABgJyAA==#",
        "#ST11#AwQFAATdCN4F4QTgAAAB3w0OBeIAAAjeDxAB4QACAwHfYwMHAW8ALCkDBOMFAwjkLCwIAhXTB90B4gfgBt0W0xjUF9UV1hfVFtQX1Q==#",
        "#ST11#AwQFFdUAAAAAFdQAA2YAAeAH3gLdAAPkBsgF4gLgBOMD5ALhA8gSBwIG3gjIBSosBQjgAd0C5AjfYwHfBN4ABOMG5AHdB+QAGNYAAAAAF9M=#",
        "#ST11#BAUGAGMNDmMALCwPECwsLCwsLCwsAxjTAAAV1AUHF9UAABfTAgEW1gAAFdUECBXUFtUV1BfTBgEGcQABAwdlAAI=#",
        "#ST11#AwQFYwIsLAAAFtUBAAAFAnEAFdQGAwgsFdYX1QgCBiwW1BbWAwUCLBfTGNMFBAEsGNYW1gQAAAcEcQBjBSwsAAA=#",
        "#ST11#BAUGYxXUGNUX1BjTAXAAAQMV1BbVAgQW1QEMEQEW1iwsLCwsLBXTESwsEhXWLCwsLCwsFdQsCxEsFdYY1gdyABXWGNQsYw==#",
        "#ST11#BAUGLCwGcQAFCAMsAAABAAcBAABjAAQGLCwGACwsAAEsLAgBAGMAAAUGAAYAACwFBAIDbwAsLA==#",
        "#ST11#BAUGAGNjY2MAAAMEAwYAAAYBAgQAAWUALCwsLAVxAAAECAQGAAAG3QECBOEAAAfeAwcF4gAACOMEcgADaAAC3gA=#",
        "#ST11#EBESAuED4mNjBOMC4AjgYwgCYwbkACwDBywABiwIAywIA28ALAYHLAFxAAAsBQEsAAPeBmgAB+MC3QdoAAjjF9UD3QHhBuQD4BXW#",
        "#ST11#BwgJF9MAAAAAGNUAIAEsIQAABhIGLAAALAgsAQAABCpjLAAABggSA2gAAAAfLAQiABjVAAAAABbU#",
        "#ST11#AwQFGNMV1Q0OFtQY1hfWAA8QABXULCwsLAAsBwYsLAYsAQAsLAgsBWgAACwsAGMX1AANDgAY0xjTF9UPEBjVFtQ=#",
        "#ST11#BAUGAAAAYwAAAAEEBSwGAAcG3gEF4SwHZQADAiwIBwAsBd8AAt0BAAgsBiwHACwG4CwI5AEABykGAwY=#",
        "#ST11#BAUGAAAAA+RjBuMAEiwILCwACCwsEiwALAwsLCwALCwsAQsALAcMLCwACywsLBIABd4DcgAC4AAA#",
        "#ST11#AwQFFtUX1BjWAAAAGNYDAgAAAAACKgQFKgAABQIACGMFAywGAwAAAioAAQAD4QcCBQgABeMI3QVyAAAA#",
        "#ST11#BQYHCN4CAQIIBOAHLAAsBwAIAQQHBAEsBgssBSwIAWMIcgAGAwMsACwCBQABBQYFABILDAwLEg==#",
        "#ST11#BAUGAAAsCAEEBgcDAAAFLAAsCAADBW8AEgAHAQYsYwIFLAQEAAAEBywIHywsIgMAAgMpAQA=#",
        "#ST11#BAUGAAAAAAUIEgAACwYFACwBAgTkLAAGICwhCAsHLAFoACwBAAIfLCIHACwIBgMsEgAACwBj#",
        "#ST11#EBESYyAsIQUSHx8sIgADAQjeACwABuQGACwgCOMDAgAgLCIFBOQgLCEsB98ALB8sAAIGcgAiLAAHCw==#",
        "#ST11#BQYHAAAAAAAAAAAABwEHBmYACxICEgEHLCwsAmMW1iwX1gQBYywsFtMIBAAGcgAByAAEAgUAAAAHCAY=#",
        "#ST11#CQoLDARvAAgpAcgAEQAHAAUADCADyAMsYxIfBRjVLAfeDCAIFtYsBeQSHwbIBSxjDAABAAUAEgJvAAcpAsgA#",
        "#ST11#BAUGAAAAAAAAAAAADQ4ACAZwAAIPEAAFLCwGLGMsBiwsLAAsBCwsLAAILCwELGMGCGgAAQAAAA==#",
        "#ST11#BgcIB+ED4wbhA+MG4APiA91jB98E3WMF4CwsLCwsLCwAAQgALCwAAgEALAYILCwHAwXkAmgABt4E4QNyAAfeA90F3gjkBuIE5AHj#",
        "#ST11#BQYHAuIH3mMG3gLdAeQgBQHJAywE4QYAAgADAAEABQAIAB8sBCwEYwLdLCwE3ywH3wfhLCwI3SwI3gTeAeADaAAB4whyAAbh#",
        "#ST11#AwQFBQQGBWMV1gPjBxfVFdMX1hjTB+AsLAbICMgDcQAF4gEAAAUX1gHjBwAABxbTCOAsLCwCyAhnAAXkBhfTGNUW1BfTAgUDBGMW1g==#",
        "#ST11#CAkKBeEH3gPgAuEI3wXdLHAALCwsLCxxACwAACwALCwsY2MALCwAY2MsLCwALAAALCxvACwsLCwscgAD4wHkBt4B4AjiB98=#",
        "#ST11#AgMEYwjjB+QGASwsBOEDCCwCLAgHLAYBBgQsAQcDLCwsLAPhLCwEAgHgFtQsAQgF5BbVFdYsAgbdFdQY1hfTBmgA#",
        "#ST11#BAUGYwAAAABjKwMIAwUrCAbJAQYEyQABB8kGyQjJAckABwTJBQMGyQVxAAYDyQfJAskHyQABBMkCAwjJAXEACAEFBgUA#",
        "#ST11#DA0OBmMAAA0OAgACYw8QBQABAAJjAQYCBQEAIAQgBCEABskIBskCAckAA2gAFdQEaAAW1AVoABbUFdYX0xjUF9MY1hfV#",
        "#ST11#AgMEBwUEBQFjBAAAAAAAKwHJKgMIBAAAAcgAAAEEyAYqA8krBwcAAsgAAAArBMkqAwIBA8gFAQYACHIA#",
        "#ST11#EBESAAAAAAAAIAYhIAMhAskX1QgEFtUFyQRyABjWAwEY0wRyAAdjBxbVYwIFFtYCCBfWBx8BIh8HIgAAAAAAAA==#",
        "#ST11#BgcIBAJnAGNjA2UABwJjAABjBAgBCAMFAQAEDQ4DAAACyQ8QB8kABAUEyQMGAgEV1hbTGNYV1QMHBXEABgMIbwAE#",
        "#ST11#BwgJYwAAAAABZgArBAcCyQYHYxbUFdMW1RXWBCsV0xjVFdQY1QMfBAIGyQIHKwAAAAAFySAHBgLJCAIBcgAAAAAABQ==#",
        "#ST11#LC0uBQZjYwYHAQBjYwAIKyAfIiErAh8hySDJIgcrICEgISsBHyIfIgYDAAbJBckACAVyAAAFaAAHaAAAA3IA#",
        "#ST11#BAUGFtRjFdUX1GMW1hjWKxjTFdUrF9QABgcBBwAABMkBCAPJAAAHyAMFBMgAAAQHBAEAFdMBcgAX1hjTBHIAFtYX1gUY1RXWBxjU#",
        "#ST11#CgsMBAtjYwsFBgAEBQAEAnAAAAcrAAFwACsqySsrKskDAAAIyQHJAAAAAARyAAdyAAAAF9YW0wHJCMkY1BfVFtVjKytjFdM=#",
        "#ST11#CQoLF9QY0xfWGNQX1RbWAwLJKwUqyQMIAGNjAAIECBjTFtUHAQjIARXVGNQIBcgqBBfUFtMEKggHFtUX1gUCB3IAFdMY1BXTGNYHaAA=#",
        "#ST11#BwgJFdUW1GMY02MW1RfUFdUBFtQBFdMgCAIBBwEDAAAAAAAgBAjJAQZxACEfBQAAAAcX1ANvAAUGyQQiGNMX1hjVFtMX1RbT#",
        "#ST11#AgMEF9MY1BbVF9YW1RjTBW8ABhXTFtQGYxjWBAMHySsX1RfVAQQW1BXTFtYW0wQBF9UW1hXVFdYGBAPJKxfTB28ACBbWGNUFYxjWFtMY1RXTF9QV1Q==#",
        "#ST11#BAUGERfUFdYEcAAV1AwX0xXVYwHJGNUW1AMFBAINDgIY1hfVAw8QAQUIBytjFtYX1RXUBBjWFdMV0xjWF9UGyRfUGNYMFdUY1gJyABXWEg==#",
        "#ST11#MDEyFdZjHyJjFdUAAAgCAAAACHAABMkDyQRwAAAAAskrKwXJAAVvAAPJKysIyQZxAAAECAYBAAABAAADABfVYwAAYxbU#",
        "#ST11#DA0OYwMNDgVjB8kFDxABBskIBgAABwQBAAAAAAgfIQTIAsggIiAiAAAfIQUAAAAABgRyABbWFdQX0xjVBHIA#",
        "#ST11#BwgJFtMX1AEAAGMV1AgAACsIAwAAKwTJAwAAKwfJKwAAKwLJKwAHZgApBMkrAAABAsgpAsgpB8gpKQLIKQLIKQM=#",
        "#ST11#EhMUAAADZgAAAAhwAGMDCMkFBytjBwEEKwJjBgcrBAZjCCsIBwMDKwUHAckCKwTJAQUIyQbJAAhoAAAAAXIAAA==#",
        "#ST11#CgsMFtUY1hbUFdMX1hbVKwYgIQjJB3EABRbTHyIW0xjVYxjWICEY1RfTYxXTHyIW1BjVARbVICEY1RfWKwYfIgHJAnEAFtYX1RjTFdYY1RXU#",
        "#ST11#AgMEAABjYwAAGNQV1QUHFtMV1hbVBgcCBRfVF9MrDQ4rGNMV1gTJDxAFyRXWF9QHBgIBGNMV1hbVBwUY0xXWAAADcgAIcgAAAA==#",
        "#ST11#AwQFBQEFBwEGYxfUFtMBFdRjGNQW1QArABXUBiwsBAYHKhjWAAUABAIsLAMIyQIFFdQACAAX1gZyABbWF9UFcgAW1BjV#",
        "#ST11#CgsMFtVjY2NjF9MY0ysrKysV1hbWBgMBCMkW0xfTBQgGyQUX1RjUBAbJBwQV0xXWBskFAggY1ARlAAMHCAMHZwACCANyAAdyAAQF#",
        "#ST11#CgsMCAYqKgECAwAGBckACCoAAskrACoEBisByQMIAQMBySsCBwIABQMABQcABAgAAwJyAABjYwAHcgA=#",
        "#ST11#EhMUYyEAACBjAAEgIQEAEgArKwAMACADyQbJIQAgKx8iKyEHIQAAIAUiBskgIQXJHwsACGgABWgAABE=#",
        "#ST11#BgcIF9MIY2MGFdMY1AYByQTJAxjUF9UCBQcFFdYW1hjTAQIX1hjTCAQpKQgDKhXWAcgIyBfWKgQGKioBBwUDZwAX1RbWBW8ACA==#",
        "#ST11#EBESAAAAAAAAAm8ABgEIyQMIcAAEYwBjAAQFyQAAAGMDyQIAAAAAAgYAAAAABQRyAAgByQQDB3EAAAAAYwAA#",
        "#ST11#AQIDGNYX1RjTFtYV0wAV1BjTBwYHBAEGCAALCAMABgUIeQIBBwAALAbgBQQGAggpAxXUFtYABgEHGNYX02MpKgA=#",
        "#ST11#AgMEBgIAFtQV1hbTAwEAABjTFdQHBeAAAAAAAwACegIIAgABbwIDBCwIYwAACAYBfAIAF9MAAAAAABXWF9QY0xbWGNUX1A==#",
        "#ST11#AgMEAAAAAAAAAAAAAAACZgAY1BXVFtMX1RbULGMFLAcsLBjUF9YIFdUBF9MAACwABAAAAAEIAgAAAAV8AgABAA==#",
        "#ST11#BwgJGNQAAGMsA8gV0wABAywGGNUAAAAqAAIDCMggAsgV1AUGyAQfBIAKF9YY1AAABAjIABfTAAAFBsgEGNUAAAHIF9QV0w==#",
        "#ST11#AQIDA+IH3wHiYwLeBOQIBiwsLAMF4ALkBwPiLATjB+ED3iwH4ywsAwYHA+IE4wgCAAUAAAQHBQQILAcV1RjTAnwCGNMV1hjV#",
        "#ST11#AgMELCwsLATgB+QsCAIsB2MsAiwsBd8G4gjkAQjeB+AD3gHjAuIELCwI3wbhAd8I4wQCBAUAAAAAAAQBeQIFAgMCBg==#",
        "#ST11#AgMEGNYABwMEAQh5AgHJBAgHLBfWAAYBAggY1QAsLAVjFtMALCwHYxXVAAMEAgQCeQIGyQcIBCwV1gACBwYI#",
        "#ST11#AwQFBwQFAgMHBRfTGNYX1BbWCAgY1BfTFdUX0wQFaAACBgIDBnwCGNYV1QMIF9MW1BXVBQgFBhjVF9QBF9UV0wQW1GMIFdMY1QZj#",
        "#ST11#AwQFCHAAF9UW1BXVF9QV0wUV1AIEAQYCF9YByQAABARjBSAhBwMfIgJjAwUAAAbJGNQGAgMEBRbTCBjVF9MW1BjWFdUHfAI=#",
        "#ST11#BwgJYxjUDQ4X02MBF9MPEBbVBCAEBwEFIQcDBQgGBwEABwUAAQMGAAAIBQEFfAIAAAJ8CgEFAAAAAAU=#",
        "#ST11#BgcIF9QDCHoCAmMY1BXVF9QsKwPJBhfTICIfIQMgIhXTFtQfIR8hF9UY1iAiBx8hICIY1QUHySssFtQX0xfUAwQHfAJjFdY=#",
        "#ST11#AQIDAt8ADQ4AYwgFDxAEBSwsAuAH4iwB3SwsLCwsLAcDLCwDAiwsLCwsLAgGBQQGBQZ8AgAAAAAB3g==#",
        "#ST11#AgMEAAAAYwBjLAHkLAMsBywELALfAeQD4ggFBwgDBgPdLCwHLCwsAgQCAwfgLCwGAQQFyAd8AgAABHwKAAA=#",
        "#ST11#BwgJFtMAAAAAFtYAAAdwAGMAAAACBQEDAAR5AgYAAAIGZwBjCAAAB2MALAMCCAAAAAJ8AmMAABfTAAAAABXW#",
        "#ST11#DA0OFdUHehQIAQN6FBbTCAUBBQQFAwFjYwIDAQRjYwYBBwEEBwMCKQcpBikDCCkFKQMpFdQFaAAGAQVoABfV#",
        "#ST11#BgcIYwbgYwHfYwXkAwHhAwjeAwThLCwsLCwsLCwsLCwsAQfgBQfjCAXhLCwsLCwsB+MEA+EIAd8ICN8DaAAB5AR8CgXkBHIA#",
        "#ST11#BAUGB3kCAcgDBQLIBHsCACwsLCwAYwEV1RjUBmMABxjUF9YFAGMCF9YW1AZjACwsLCwABHkCB8gDBQbIB3sCAd8G4gjkAeMH3wbg#",
        "#ST11#AQIDFdYW1RjWFtMY1BfWBQF6AhXTGNQDegIHBywY1BfVLAIsBxfVFtMGLAcsFtQV1SwCLARjYwEsBOQBF9YV1AQG4xjTF9YY1RYV0xjV#",
        "#ST11#AQIDBhbUY2MV0wYsLCwsLCwEAgcEBgQBBBXVGNQHCBXUAgQFAhbULCwsLCwsF9QV1gIFFdYX1BjTF9UGfAIHfAIW1BjT#",
        "#ST11#AwQFLCwsLCwsBQMIAckDAgFjAABjBQgAAAAABwUAAAAABQgAAAAAAwUCAAADCAgFcgAIAwR8AgY=#",
        "#ST11#CAkKGNUV1BfVFdQX1hjUBwYgIQYEyGMFIh8HyQV/AgAAAAAAAGMEISAByQZ/AgEGHyIGA8gW1BfVFdQW1hfTFtYV0xjWFtMX1BXVF9Q=#",
        "#ST11#AwQFBHoCCN4C4wbeB+EIegICBywsCAEF4APeAeIG4wThBwgFLCwHAywB4WMF4QLdLAcDLCwBBywB4wPkYwfiLAIFLCwEAQ==#",
        "#ST11#BwgJBeFjDQ5jAeEB4AYPEAIE4gXjLAPkCOAsAt0AKQAAKQAALAAALAAABiwpCAAAAAUsAAACeQIBKSksBXsC#",
        "#ST11#AgMELCwsLCwsewoIBABjAQIHAwAABgUgIQAAICEfIgAAHyIGBAAABAUEAWMAAQMseQosLCwsLA==#",
        "#ST11#AwQFGNYABeEB4AAX1QAiLCwfAAAsAAAsAAAsAAAsAAQsAAAsBQcsAAAsBwLdIQJ5AiwgYxXTAAAAABbT#"
    };

    /// <summary>
    /// The first word list holds 46 words in alphabetical order. With the 45 words of DATA_Names2,
    /// one word from each list gives 46 × 45 = 2070 possible pairs.
    /// </summary>
    private static string[] DATA_Names1 = {
        "Ancient", "Bad", "Best", "Big", "Black", "Blue", "Boring", "Cold", "Desert", "Dusty", "Egyptian", "Fast", "Funny", "Furious", "Golden", "Good", "Great", "Green",
        "Horus", "Hot", "Interesting", "Lost", "Night", "Normal", "Oasis", "Perfect", "Pretty", "Purple", "Pyramid", "Rainy", "Red", "Rock", "Sand", "Scarab", "Slow", "Small", "Special", "Stone",
        "Sunny", "Suspicious", "Ugly", "Warm", "Water", "White", "Wind", "Yellow"
    };
    /// <summary>
    /// The second word list holds 45 words in alphabetical order, and some of them, such as "Horus"
    /// and "Oasis", also appear in DATA_Names1.
    /// </summary>
    private static string[] DATA_Names2 = {
        "Air", "Animal", "Ball", "Bug", "Castle", "Circle", "City", "Day", "Dawn", "Desert", "Dusk", "Dust", "Exodus", "Forest", "Fortress", "Haze", "Hill",
        "Horus", "Journey", "Levels", "Maze", "Night", "Ocean", "Oasis", "Pack", "Plane", "Pyramid", "Quest", "Rainbow", "Revenge", "Roads", "Rock", "Ruins", "Sand", "Scarab", "Sea", "Sky",
        "Square", "Stone", "Tale", "Tree", "Turn", "Twilight", "Water", "Wind"
    };


    /*EDITOR level build*/
    public static int BOARD_W = 6;
    /// <summary>
    /// The editor board is 6 columns by 8 rows, 48 cells. The arrays sized from these values are
    /// created once, so changing BOARD_W or BOARD_H at run time leaves BOARD, MASK and levelEditor
    /// at 6 by 8.
    /// </summary>
    public static int BOARD_H = 8;

    /*Real Level size*/
    public static float ORIG_SCREEN_W = 1200f;
    /// <summary>
    /// The reference screen is 1200 wide and 1600 high, a portrait layout.
    /// </summary>
    public static float ORIG_SCREEN_H = 1600f;

    /// <summary>
    /// 1.33 is a rounded form of 1600/1200, which is 1.333…, so results scaled by it differ
    /// slightly from results scaled by ORIG_SCREEN_H / ORIG_SCREEN_W.
    /// </summary>
    public static float SCREEN_RATIO = 1.33F; //1600/1200

    //x;y;type[;param]
    private static int[,] BOARD = new int[BOARD_W, BOARD_H];
    /// <summary>
    /// MASK has the same 6 by 8 shape as BOARD, so a valid index into one is a valid index into the
    /// other. Every cell starts at 0.
    /// </summary>
    private static int[,] MASK = new int[BOARD_W, BOARD_H]; //Main mask maps for selecting stuff like turns;

    /// <summary>
    /// lastTouched starts null, so code reading it has to allow for the case where nothing has been
    /// touched yet.
    /// </summary>
    public static GameObject lastTouched = null;
    public static bool touching = false;
    public static bool ignoreTouching = false;
    private static bool keyBackReset = false;
    private static int tutorial = 0;
    private static float tutorialTime = 0f;
    private static float starring = 0f;
    private static int finishedStars = 0;

    private static bool nextLevel = false;
    /// <summary>
    /// All three hier timers start at -10 rather than 0, and their counters start at 0.
    /// </summary>
    public static float hierTime = -10.0f;
    public static float hierOppTime = -10.0f;
    public static float hierRndTime = -10.0f;
    public static int hierNumber = 0;
    private static int hierNumber1 = 0;
    public static int hierOppNumber = 0;
    private static int hierOppNumber1 = 0;
    public static int hierRndNumber = 0;
    public static int hierRndNumber1 = 0;

    /// <summary>
    /// The back-key counter and its timeout both start at 0.
    /// </summary>
    public static int backCount = 0;
    public static float backTimeout = 0;
    private static float inappTimeout = 0;

    /// <summary>
    /// The seven GUISkin references start null and stay null until something assigns them.
    /// </summary>
    private static GUISkin skinCaption = null;
    private static GUISkin skinCaptionCentered = null;
    private static GUISkin skinText = null;
    private static GUISkin skinTextCentered = null;
    private static GUISkin skinHugeCentered = null;
    private static GUISkin skinJumboCentered = null;
    private static GUISkin skinEditorCentered = null;


    private static Texture TexCheck = null;
    private static Texture TexLevels = null;
    private static Texture TexHand = null;
    private static Texture TexCommunity = null;

    /* Prefabs refereces */
    public static GameObject levelGroup = null;
    /// <summary>
    /// The prefab references come in sets: eight floor, eight wall, four grass and four switch
    /// prefabs, then single gate, open-gate and hole prefabs. All start null.
    /// </summary>
    public static GameObject prefabFloor1 = null;
    public static GameObject prefabFloor2 = null;
    public static GameObject prefabFloor3 = null;
    public static GameObject prefabFloor4 = null;
    public static GameObject prefabFloor5 = null;
    public static GameObject prefabFloor6 = null;
    public static GameObject prefabFloor7 = null;
    public static GameObject prefabFloor8 = null;
    public static GameObject prefabWall1 = null;
    public static GameObject prefabWall2 = null;
    public static GameObject prefabWall3 = null;
    public static GameObject prefabWall4 = null;
    public static GameObject prefabWall5 = null;
    public static GameObject prefabWall6 = null;
    public static GameObject prefabWall7 = null;
    public static GameObject prefabWall8 = null;
    public static GameObject prefabGrass1 = null;
    public static GameObject prefabGrass2 = null;
    public static GameObject prefabGrass3 = null;
    public static GameObject prefabGrass4 = null;
    public static GameObject prefabSwitch1 = null;
    public static GameObject prefabSwitch2 = null;
    public static GameObject prefabSwitch3 = null;
    public static GameObject prefabSwitch4 = null;
    public static GameObject prefabGate = null;
    public static GameObject prefabGateFree = null;
    public static GameObject prefabHole = null;

    public static GameObject prefabDecay = null;
    public static GameObject prefabFinish = null;
    /// <summary>
    /// There are three bug prefabs, each with an S variant, for six bug references in all.
    /// </summary>
    public static GameObject prefabBug1 = null;
    public static GameObject prefabBug2 = null;
    public static GameObject prefabBug3 = null;
    public static GameObject prefabBug1S = null;
    public static GameObject prefabBug2S = null;
    public static GameObject prefabBug3S = null;
    public static GameObject prefabDiamond = null;
    public static GameObject prefabSphere = null;

    /// <summary>
    /// Four palm and eight amphora prefabs, plus one more reference, prefabZzz.
    /// </summary>
    public static GameObject prefabPalm1 = null;
    public static GameObject prefabPalm2 = null;
    public static GameObject prefabPalm3 = null;
    public static GameObject prefabPalm4 = null;
    public static GameObject prefabAmphora1 = null;
    public static GameObject prefabAmphora2 = null;
    public static GameObject prefabAmphora3 = null;
    public static GameObject prefabAmphora4 = null;
    public static GameObject prefabAmphora5 = null;
    public static GameObject prefabAmphora6 = null;
    public static GameObject prefabAmphora7 = null;
    public static GameObject prefabAmphora8 = null;
    public static GameObject prefabZzz = null;

    /* Other refereces */
    public static GameObject blackLayer = null;
    public static GameObject selection = null;
    /// <summary>
    /// Each sound has its own AudioSource field. Every one starts null, so a call on one before
    /// assignment throws a NullReferenceException.
    /// </summary>
    public static AudioSource audioSelect = null;
    public static AudioSource audioCink = null;
    public static AudioSource audioPanelDown = null;
    public static AudioSource audioPanelUp = null;
    public static AudioSource audioAchiev = null;
    public static AudioSource audioGameAmbient = null;
    public static AudioSource audioGameTrack0 = null;
    public static AudioSource audioGameTrack1 = null;
    public static AudioSource audioGameTrack2 = null;
    public static AudioSource audioMenu = null;
    public static AudioSource audioCaption = null;
    /// <summary>
    /// audioStatus is a plain int starting at 0, kept apart from the SETTING_Sound and
    /// SETTING_Music flags.
    /// </summary>
    private static int audioStatus = 0;

    /// <summary>
    /// All four components are zero, which is not Quaternion.identity, whose w component is 1.
    /// </summary>
    private static Quaternion zeroRotation = new Quaternion(0, 0, 0, 0);

    private static GameObject panelTop = null;
    private static GameObject panelBottom = null;
    private static GameObject panelCircle = null;
    /// <summary>
    /// panelCircleOffsetX is public, while the panel objects around it are private.
    /// </summary>
    public static float panelCircleOffsetX = 0;
    private static ParticleSystem panelParticles = null;
    private static ParticleSystem jaltetoParticles = null;
    private static ParticleSystem circleParticles = null;


    private static GameObject board = null;
    private static GameObject boardTop = null;
    private static GameObject boardBottom = null;

    private static GameObject menuTop = null;
    private static GameObject menuBottom = null;
    private static GameObject buttonMusic = null;
    private static GameObject buttonSound = null;
    private static GameObject buttonBackMenu = null;
    private static GameObject buttonReload = null;
    private static GameObject buttonAchievs = null;

    private static GameObject AchievsTop = null;
    private static GameObject AchievsBack = null;
    private static GameObject AchievsBottom = null;

    private static GameObject PackSelect = null;
    /// <summary>
    /// There are five pack rows, each with its own sub, status, publish, delete and download
    /// object. Five matches the divisor used for every page count above.
    /// </summary>
    private static GameObject Pack1 = null;
    private static GameObject Pack2 = null;
    private static GameObject Pack3 = null;
    private static GameObject Pack4 = null;
    private static GameObject Pack5 = null;
    private static GameObject Pack1sub = null;
    private static GameObject Pack2sub = null;
    private static GameObject Pack3sub = null;
    private static GameObject Pack4sub = null;
    private static GameObject Pack5sub = null;
    private static GameObject Pack1status = null;
    private static GameObject Pack2status = null;
    private static GameObject Pack3status = null;
    private static GameObject Pack4status = null;
    private static GameObject Pack5status = null;
    private static GameObject PackPublish1 = null;
    private static GameObject PackPublish2 = null;
    private static GameObject PackPublish3 = null;
    private static GameObject PackPublish4 = null;
    private static GameObject PackPublish5 = null;
    private static GameObject PackDelete1 = null;
    private static GameObject PackDelete2 = null;
    private static GameObject PackDelete3 = null;
    private static GameObject PackDelete4 = null;
    private static GameObject PackDelete5 = null;
    private static GameObject PackDownload1 = null;
    private static GameObject PackDownload2 = null;
    private static GameObject PackDownload3 = null;
    private static GameObject PackDownload4 = null;
    private static GameObject PackDownload5 = null;
    private static GameObject PackName = null;

    /// <summary>
    /// The dialog has separate Yes, OK and No buttons beside a block and a back object.
    /// </summary>
    private static GameObject DialogBlock = null;
    private static GameObject DialogBack = null;
    private static GameObject DialogYes = null;
    private static GameObject DialogOK = null;
    private static GameObject DialogNo = null;

    private static GameObject Form1L = null;
    private static GameObject Form1R = null;
    private static GameObject Form2L = null;
    private static GameObject Form2R = null;
    private static GameObject Hand = null;
    private static GameObject HandTouch = null;

    /// <summary>
    /// Three star objects and three active counterparts sit next to levelStars, which also has
    /// three slots.
    /// </summary>
    private static GameObject Star1 = null;
    private static GameObject Star2 = null;
    private static GameObject Star3 = null;
    private static GameObject Star1Active = null;
    private static GameObject Star2Active = null;
    private static GameObject Star3Active = null;
    private static GameObject Achiev = null;
    private static GameObject Fireworks = null;
    private static Material BackgroundMenuMat = null;
    private static Material BackgroundGameMat = null;
    private static GameObject TitleBack = null;
    private static GameObject GameFalcons = null;

    private static GameObject Inbox = null;
    private static GameObject InboxLink = null;
    private static GameObject SearchBar = null;
    private static GameObject SearchRating = null;
    private static GameObject SearchDownloads = null;
    /// <summary>
    /// Ten numbered form objects, SForm0 to SForm9, plus back and dash objects.
    /// </summary>
    private static GameObject SForm0 = null;
    private static GameObject SForm1 = null;
    private static GameObject SForm2 = null;
    private static GameObject SForm3 = null;
    private static GameObject SForm4 = null;
    private static GameObject SForm5 = null;
    private static GameObject SForm6 = null;
    private static GameObject SForm7 = null;
    private static GameObject SForm8 = null;
    private static GameObject SForm9 = null;
    private static GameObject SFormBack = null;
    private static GameObject SFormDash = null;

    private static GameObject WWWLoading = null;

    private static string levelDataString = string.Empty;
    /// <summary>
    /// The array holds 6 × 8 × 3 = 144 bytes, all 0 at start. Each value is limited to 0 to 255 by
    /// the byte type.
    /// </summary>
    private static byte[,,] levelEditor = new byte[BOARD_W, BOARD_H, 3]; //Used for editor W * H * Type;
    /// <summary>
    /// Three byte slots, each 0 at start and limited to 0 to 255.
    /// </summary>
    public static byte[] levelStars = new byte[3];
    /// <summary>
    /// The level version values are held as strings set to "1", not as numbers, so any ordering
    /// comparison on them needs a parse.
    /// </summary>
    private static string levelVersionMinimal = "1";
    private static string levelThisVersionCurrent = "1";
    private static string levelThisVersionRequired = "1";
    private static bool levelVersionError = false;
    
    public static string ButtonsVisible = string.Empty;
    public static int ButtonChange = 0;
    public static GameObject ButtonSelected = null;
    public static byte ObjSelected = 0;
    public static byte ObjParam = 0;
    /// <summary>
    /// TileSelectedX starts at -1, which lies outside the column range 0 to 5, while Y and L start
    /// at 0.
    /// </summary>
    public static int TileSelectedX = -1;
    public static int TileSelectedY = 0;
    public static int TileSelectedL = 0;

    public static string dragStartLevelData = string.Empty;
    /// <summary>
    /// The drag start coordinates and undo marker all start at -1, an index outside every array
    /// declared here.
    /// </summary>
    public static int dragStartX = -1;
    public static int dragStartY = -1;
    public static int dragStartL = -1;
    public static int dragStartUndo = -1;
    /// <summary>
    /// UndoRedo is sized from UNDO_SIZE once, when the class is initialized, giving slots 0 to 99.
    /// A later change to UNDO_SIZE does not resize the array.
    /// </summary>
    public static int UNDO_SIZE = 100;
    public static string[] UndoRedo = new string[UNDO_SIZE];
    /// <summary>
    /// Both indexes start at -1, one before the first slot of UndoRedo.
    /// </summary>
    public static int UndoIndex = -1;
    public static int RedoIndex = -1;

    private static float maskTime = 0;
    /// <summary>
    /// One timer per pack slot, five in all, matching the five pack rows.
    /// </summary>
    private static float[] packTimes = { 0, 0, 0, 0, 0 };
    private static int achievCount = 0;
    private static bool achievForce = false;
    private static float achievTime = 0;
    private static int acCount = 0;
    private static float acTime = 0;
    private static float acSound = 0;
    /// <summary>
    /// 100 slots, the same count as TOTAL_Achievements.
    /// </summary>
    private static int[] displayAchieves = new int[100];
    private static float levelProgressTime = 0;

    /// <summary>
    /// falconCount and falconCountORIG are a pair of counters that start equal at 0, and falconTime
    /// starts at 0 as well.
    /// </summary>
    private static int falconCount = 0;
    private static int falconCountORIG = 0;
    private static float falconTime = 0;

    public static string debugResult = string.Empty;

    /// <summary>
    /// The table holds eleven RGB triples in one flat array of 33 ints, so color k starts at index
    /// 3*k. For example, color 9 reads indexes 27 to 29, giving 253, 2, 49. Every component lies
    /// within 0 to 255.
    /// </summary>
    private static int[] BackgroundColors = { 37, 2, 160,            // 0 Pack
                                              114, 3, 128,           // 1 Back
                                              128, 3, 37,            // 2 Find
                                              118, 29, 3,            // 3 Message
                                              118, 92, 3,            // 4 Inbox
                                              110, 118, 3,           // 5 Microbuster
                                              37, 118, 3,            // 6 Page
                                              48, 169, 78,           // 7 Send
                                              48, 78, 169,           // 8 Page
                                              253, 2, 49,            // 9 Clear
                                              19, 213, 0             // 10 Page
                                            };
}
