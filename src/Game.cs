/*
 * Declares the scene assets and state for the Game MonoBehaviour, all as fields with no methods.
 * GUISkin and Texture fields hold immediate-mode GUI styles and images, and GameObject,
 * ParticleSystem and Material fields hold scene objects and prefabs. Each of these is public, so
 * Unity serializes it and shows it as an Inspector slot. Static colors and a static byte array
 * hold state shared by every Game instance, and private fields keep debug display state.
 */
using UnityEngine;

public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Public fields of a MonoBehaviour are serialized by Unity and set in the Inspector. Any slot
    /// left unassigned stays null, so code that reads it must expect a missing reference.
    /// </summary>
    public GUISkin refSkinCaption;
    public GUISkin refSkinCaptionCentered;
    public GUISkin refSkinText;
    public GUISkin refSkinTextCentered;
    public GUISkin refSkinHugeCentered;
    public GUISkin refSkinJumboCentered;
    public GUISkin refSkinEditorCentered;
    public Texture refTexCheck;
    public Texture refTexLevels;
    public Texture refTexHand;
    public Texture refTexCommunity;
    /// <summary>
    /// Unity does not serialize static fields, so these never appear in the Inspector. Until code
    /// assigns them they hold the default Color struct, (0, 0, 0, 0), which is fully transparent
    /// black.
    /// </summary>
    private static Color backgroundColor;
    private static Color CaptionColor;
    private static Color TextColor;
    public GameObject refLevelGroup;
    /// <summary>
    /// Numbered variants are separate fields rather than an array. Each number, such as refFloor1
    /// through refFloor8, is its own Inspector slot, and code must pick among them by name.
    /// </summary>
    public GameObject refFloor1;
    public GameObject refFloor2;
    public GameObject refFloor3;
    public GameObject refFloor4;
    public GameObject refFloor5;
    public GameObject refFloor6;
    public GameObject refFloor7;
    public GameObject refFloor8;
    public GameObject refWall1;
    public GameObject refWall2;
    public GameObject refWall3;
    public GameObject refWall4;
    public GameObject refWall5;
    public GameObject refWall6;
    public GameObject refWall7;
    public GameObject refWall8;
    public GameObject refGrass1;
    public GameObject refGrass2;
    public GameObject refGrass3;
    public GameObject refGrass4;
    public GameObject refSwitch1;
    public GameObject refSwitch2;
    public GameObject refSwitch3;
    public GameObject refSwitch4;
    public GameObject refGate;
    public GameObject refGateFree;
    public GameObject refHole;
    public GameObject refDecay;
    public GameObject refFinish;
    public GameObject refBug1;
    public GameObject refBug2;
    public GameObject refBug3;
    public GameObject refBug1S;
    public GameObject refBug2S;
    public GameObject refBug3S;
    public GameObject refDiamond;
    public GameObject refSphere;
    public GameObject refPalm1;
    public GameObject refPalm2;
    public GameObject refPalm3;
    public GameObject refPalm4;
    public GameObject refAmphora1;
    public GameObject refAmphora2;
    public GameObject refAmphora3;
    public GameObject refAmphora4;
    public GameObject refAmphora5;
    public GameObject refAmphora6;
    public GameObject refAmphora7;
    public GameObject refAmphora8;
    public GameObject refZzz;
    public GameObject refBlackLayer;
    public GameObject refSelection;
    public GameObject refPanelTop;
    public GameObject refPanelBottom;
    public GameObject refPanelCircle;
    /// <summary>
    /// A ParticleSystem-typed field only accepts objects that carry a ParticleSystem component, so
    /// the reference can be used directly without a component lookup.
    /// </summary>
    public ParticleSystem refPanelParticles;
    public ParticleSystem refPlayitoParticles;
    public ParticleSystem refCircleParticles;
    public GameObject refBoard;
    public GameObject refBoardTop;
    public GameObject refBoardBottom;
    public GameObject refMenuTop;
    public GameObject refMenuBottom;
    public GameObject refButtonMusic;
    public GameObject refButtonSound;
    public GameObject refButtonBackMenu;
    public GameObject refButtonReload;
    public GameObject refButtonAchievs;
    public GameObject refAchievsTop;
    public GameObject refAchievsBack;
    public GameObject refAchievsBottom;
    public GameObject refTitleBack;
    public GameObject refGameFalcons;
    public GameObject refPackSelect;
    /// <summary>
    /// Fields that share a digit from 1 to 5 form parallel sets of five, for example refPack3,
    /// refPack3sub, refPack3status, refPackPublish3, refPackDelete3 and refPackDownload3.
    /// </summary>
    public GameObject refPack1;
    public GameObject refPack2;
    public GameObject refPack3;
    public GameObject refPack4;
    public GameObject refPack5;
    public GameObject refPack1sub;
    public GameObject refPack2sub;
    public GameObject refPack3sub;
    public GameObject refPack4sub;
    public GameObject refPack5sub;
    public GameObject refPack1status;
    public GameObject refPack2status;
    public GameObject refPack3status;
    public GameObject refPack4status;
    public GameObject refPack5status;
    public GameObject refPackPublish1;
    public GameObject refPackPublish2;
    public GameObject refPackPublish3;
    public GameObject refPackPublish4;
    public GameObject refPackPublish5;
    public GameObject refPackDelete1;
    public GameObject refPackDelete2;
    public GameObject refPackDelete3;
    public GameObject refPackDelete4;
    public GameObject refPackDelete5;
    public GameObject refPackDownload1;
    public GameObject refPackDownload2;
    public GameObject refPackDownload3;
    public GameObject refPackDownload4;
    public GameObject refPackDownload5;
    public GameObject refPackName;
    public GameObject refDialogBlock;
    public GameObject refDialogBack;
    public GameObject refDialogYes;
    public GameObject refDialogOK;
    public GameObject refDialogNo;
    public GameObject refForm1L;
    public GameObject refForm1R;
    public GameObject refForm2L;
    public GameObject refForm2R;
    /// <summary>
    /// refSForm0 through refSForm9 make ten digit-numbered slots, followed by two separately named
    /// ones.
    /// </summary>
    public GameObject refSForm0;
    public GameObject refSForm1;
    public GameObject refSForm2;
    public GameObject refSForm3;
    public GameObject refSForm4;
    public GameObject refSForm5;
    public GameObject refSForm6;
    public GameObject refSForm7;
    public GameObject refSForm8;
    public GameObject refSForm9;
    public GameObject refSFormBack;
    public GameObject refSFormDash;
    public GameObject refHand;
    public GameObject refHandTouch;
    public GameObject refStar1;
    public GameObject refStar2;
    public GameObject refStar3;
    public GameObject refStar1Active;
    public GameObject refStar2Active;
    public GameObject refStar3Active;
    public GameObject refAchiev;
    public GameObject refFireworks;
    public GameObject refMiriRex;
    /// <summary>
    /// Material references are shared assets. Changing their properties at runtime affects every
    /// renderer that uses the same material.
    /// </summary>
    public Material refBackgroundMenuMat;
    public Material refBackgroundGameMat;
    public GameObject refInbox;
    public GameObject refInboxLink;
    public GameObject refSearchBar;
    public GameObject refSearchRating;
    public GameObject refSearchDownloads;
    public GameObject refWWWLoading;
    /// <summary>
    /// The byte array is static and not serialized, so it starts null. Every Game instance reads
    /// and writes the same array, and creating a new instance does not reset it.
    /// </summary>
    private static byte[] levelData;
    /// <summary>
    /// These private fields are not serialized, so they start at false and 0 on each new instance
    /// and are invisible in the Inspector.
    /// </summary>
    private bool debugDisplay;
    private float debugTime;
    private bool debugLevelShown;
    /// <summary>
    /// Starts as an empty string rather than null, so string operations on it work before any value
    /// is assigned.
    /// </summary>
    private string debugLevelString = string.Empty;
}
