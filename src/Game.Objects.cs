/*
 * Builds level objects from numeric type codes, places them on a 4-unit tile grid, and picks the
 * UI buttons shown for the current mode. CreateGameObject maps a code to a prefab, instantiates it
 * and passes it to AlignTransform. It then parents it under levelGroup and, for bug and switch
 * codes, turns it to face a direction. AlignTransform snaps x and y to tile centres and sets z
 * from the object's tag, mostly as a base value plus a row and column term. UpdatePlantsZ runs
 * AlignTransform again on plant-tagged objects so they follow the static plantZ. SetButtons
 * rebuilds the '*'-terminated ButtonsVisible list from MODE and paging, achievement and selection
 * state, and moves the selection marker and black layer.
 */
using UnityEngine;

public partial class Game : MonoBehaviour
{
    /// <summary>
    /// AlignTransform reads plantZ each time it places a plant, so this must run after plantZ
    /// changes or existing plants keep their old z. FindGameObjectsWithTag returns only active
    /// objects, so inactive plants are not updated.
    /// </summary>
    private static void UpdatePlantsZ() // update z position of plants depend on current depth
    {
        GameObject[] gameObjects;

        gameObjects = GameObject.FindGameObjectsWithTag("Plant1");
        foreach (GameObject gameObj in gameObjects)
            AlignTransform(gameObj.transform);

        gameObjects = GameObject.FindGameObjectsWithTag("Plant2");
        foreach (GameObject gameObj in gameObjects)
            AlignTransform(gameObj.transform);

        gameObjects = GameObject.FindGameObjectsWithTag("Plant3");
        foreach (GameObject gameObj in gameObjects)
            AlignTransform(gameObj.transform);

        gameObjects = GameObject.FindGameObjectsWithTag("Plant4");
        foreach (GameObject gameObj in gameObjects)
            AlignTransform(gameObj.transform);
    }

    /// <summary>
    /// Codes are grouped by tens: floors 1-8, walls 11-18, grass 21-24, switches 31-34, gates
    /// 41-42, hole 43, decay 44, finish 99, bugs 101-128, diamond 200, ball 201, palms 211-214 and
    /// amphoras 221-228. Any other code matches no case, so nothing is created and null is
    /// returned.
    /// </summary>
    private static GameObject CreateGameObject(byte type, Vector3 position) // create object using its type and position
    {
        GameObject gameObject = null;

        switch (type)
        {
            case 1: // any floor
                gameObject = Instantiate(prefabFloor1, position, zeroRotation) as GameObject;
                break;
            case 2:
                gameObject = Instantiate(prefabFloor2, position, zeroRotation) as GameObject;
                break;
            case 3:
                gameObject = Instantiate(prefabFloor3, position, zeroRotation) as GameObject;
                break;
            case 4:
                gameObject = Instantiate(prefabFloor4, position, zeroRotation) as GameObject;
                break;
            case 5:
                gameObject = Instantiate(prefabFloor5, position, zeroRotation) as GameObject;
                break;
            case 6:
                gameObject = Instantiate(prefabFloor6, position, zeroRotation) as GameObject;
                break;
            case 7:
                gameObject = Instantiate(prefabFloor7, position, zeroRotation) as GameObject;
                break;
            case 8:
                gameObject = Instantiate(prefabFloor8, position, zeroRotation) as GameObject;
                break;
            case 11: // any wall
                gameObject = Instantiate(prefabWall1, position, zeroRotation) as GameObject;
                break;
            case 12:
                gameObject = Instantiate(prefabWall2, position, zeroRotation) as GameObject;
                break;
            case 13:
                gameObject = Instantiate(prefabWall3, position, zeroRotation) as GameObject;
                break;
            case 14:
                gameObject = Instantiate(prefabWall4, position, zeroRotation) as GameObject;
                break;
            case 15:
                gameObject = Instantiate(prefabWall5, position, zeroRotation) as GameObject;
                break;
            case 16:
                gameObject = Instantiate(prefabWall6, position, zeroRotation) as GameObject;
                break;
            case 17:
                gameObject = Instantiate(prefabWall7, position, zeroRotation) as GameObject;
                break;
            case 18:
                gameObject = Instantiate(prefabWall8, position, zeroRotation) as GameObject;
                break;
            case 21: // any grass
                gameObject = Instantiate(prefabGrass1, position, zeroRotation) as GameObject;
                break;
            case 22:
                gameObject = Instantiate(prefabGrass2, position, zeroRotation) as GameObject;
                break;
            case 23:
                gameObject = Instantiate(prefabGrass3, position, zeroRotation) as GameObject;
                break;
            case 24:
                gameObject = Instantiate(prefabGrass4, position, zeroRotation) as GameObject;
                break;
            case 31: // any switch
                gameObject = Instantiate(prefabSwitch1, position, zeroRotation) as GameObject;
                break;
            case 32:
                gameObject = Instantiate(prefabSwitch2, position, zeroRotation) as GameObject;
                break;
            case 33:
                gameObject = Instantiate(prefabSwitch3, position, zeroRotation) as GameObject;
                break;
            case 34:
                gameObject = Instantiate(prefabSwitch4, position, zeroRotation) as GameObject;
                break;
            case 41: // gate
                // The recursive call places a type 1 floor at the same position, aligned and
                // parented like any other object, before the gate itself. Its reference is
                // dropped, so callers get only the gate back.
                CreateGameObject(1, position); // create floor under gate
                gameObject = Instantiate(prefabGate, position, zeroRotation) as GameObject;
                break;
            case 42: // free gate
                CreateGameObject(1, position); // create floor under gate
                gameObject = Instantiate(prefabGateFree, position, zeroRotation) as GameObject;
                break;
            case 43: // hole
                gameObject = Instantiate(prefabHole, position, zeroRotation) as GameObject;
                break;
            case 44: // decay
                gameObject = Instantiate(prefabDecay, position, zeroRotation) as GameObject;
                break;
            case 99: // finish
                gameObject = Instantiate(prefabFinish, position, zeroRotation) as GameObject;
                break;
            // Each bug prefab covers a block of four codes and the last digit carries the facing.
            // For example, 101-104 and 105-108 are both bug 1, with the second block using the S
            // prefab.
            case 101: // any bugs
            case 102:
            case 103:
            case 104:
                gameObject = Instantiate(prefabBug1, position, zeroRotation) as GameObject;
                break;
            case 105:
            case 106:
            case 107:
            case 108:
                gameObject = Instantiate(prefabBug1S, position, zeroRotation) as GameObject;
                break;
            case 111:
            case 112:
            case 113:
            case 114:
                gameObject = Instantiate(prefabBug2, position, zeroRotation) as GameObject;
                break;
            case 115:
            case 116:
            case 117:
            case 118:
                gameObject = Instantiate(prefabBug2S, position, zeroRotation) as GameObject;
                break;
            case 121:
            case 122:
            case 123:
            case 124:
                gameObject = Instantiate(prefabBug3, position, zeroRotation) as GameObject;
                break;
            case 125:
            case 126:
            case 127:
            case 128:
                gameObject = Instantiate(prefabBug3S, position, zeroRotation) as GameObject;
                break;
            case 200: // diamond
                gameObject = Instantiate(prefabDiamond, position, zeroRotation) as GameObject;
                break;
            case 201: // ball
                gameObject = Instantiate(prefabSphere, position, zeroRotation) as GameObject;
                break;
            case 211: // palm
                gameObject = Instantiate(prefabPalm1, position, zeroRotation) as GameObject;
                break;
            case 212:
                gameObject = Instantiate(prefabPalm2, position, zeroRotation) as GameObject;
                break;
            case 213:
                gameObject = Instantiate(prefabPalm3, position, zeroRotation) as GameObject;
                break;
            case 214:
                gameObject = Instantiate(prefabPalm4, position, zeroRotation) as GameObject;
                break;
            case 221: // amphora
                gameObject = Instantiate(prefabAmphora1, position, zeroRotation) as GameObject;
                break;
            case 222:
                gameObject = Instantiate(prefabAmphora2, position, zeroRotation) as GameObject;
                break;
            case 223:
                gameObject = Instantiate(prefabAmphora3, position, zeroRotation) as GameObject;
                break;
            case 224:
                gameObject = Instantiate(prefabAmphora4, position, zeroRotation) as GameObject;
                break;
            case 225:
                gameObject = Instantiate(prefabAmphora5, position, zeroRotation) as GameObject;
                break;
            case 226:
                gameObject = Instantiate(prefabAmphora6, position, zeroRotation) as GameObject;
                break;
            case 227:
                gameObject = Instantiate(prefabAmphora7, position, zeroRotation) as GameObject;
                break;
            case 228:
                gameObject = Instantiate(prefabAmphora8, position, zeroRotation) as GameObject;
                break;
        }

        // Null here means the code had no case, so alignment, parenting and rotation are all
        // skipped.
        if (gameObject != null)
        {
            AlignTransform(gameObject.transform);
            // Parenting happens after alignment, and setting Transform.parent keeps the world
            // position, so the snapped position survives.
            gameObject.transform.parent = levelGroup.transform;

            // Bugs get a direction from their code. Switches 31, 32, 33 and 34 are turned 90, 0,
            // 270 and 180 degrees about z in the branches below.
            if (type >= 101 && type <= 128) // bugs
            {
                // The last digit is 1-8, and 5-8 fold onto 1-4. For example, 117 gives 7, which
                // becomes 3 (right, 90 degrees), and 104 gives 4 (up, no turn).
                byte type2 = (byte)(type % 10);
                Bug bug = gameObject.GetComponent<Bug>();

                if (type2 > 4)
                    type2 -= 4;

                // Bug prefabs must carry a Bug component, because GetComponent returns null
                // otherwise and this assignment would throw. LastDir receives the folded value
                // 1-4.
                bug.LastDir = type2;

                // Rotate is added to the instantiated rotation. Direction 4 leaves it, 1 adds 270,
                // 2 adds 180 and 3 adds 90 degrees about z.
                if (type2 == 4) // up
                    gameObject.transform.Rotate(0f, 0f, 0f);
                else if (type2 == 1) // left
                    gameObject.transform.Rotate(0f, 0f, 270f);
                else if (type2 == 2) // down
                    gameObject.transform.Rotate(0f, 0f, 180f);
                else if (type2 == 3) // right
                    gameObject.transform.Rotate(0f, 0f, 90f);
            }
            else if (type == 31) // switch 1
                gameObject.transform.Rotate(0f, 0f, 90f);
            else if (type == 32) // switch 2
                gameObject.transform.Rotate(0f, 0f, 0f);
            else if (type == 33) // switch 3
                gameObject.transform.Rotate(0f, 0f, 270f);
            else if (type == 34) // switch 4
                gameObject.transform.Rotate(0f, 0f, 180f);
        }

        return gameObject;
    }

    /// <summary>
    /// Snaps x and y to tile centres at odd multiples of 2, then sets z. For example, x = 5.3
    /// becomes 5.3 + 2 = 7.3, 7.3 / 4 = 1.825, which rounds to 2, and 2 × 4 − 2 = 6. Most tags then
    /// get z = base + floor(y/4) + floor((16 − x)/4)/10, so rows set the whole part and columns add
    /// tenths.
    /// </summary>
    public static void AlignTransform(Transform transform) // align object position
    {
        float TileW = 4;
        float TileH = 4;
        float DepthStep = 0.1f;
        Vector3 position = transform.position;

        position.x += TileW / 2;
        position.y += TileH / 2;
        position.x = Mathf.Round(position.x / TileW) * TileW - TileW / 2;
        position.y = Mathf.Round(position.y / TileH) * TileH - TileH / 2;
        // Z is rounded to a multiple of 0.1, but it is kept only for objects whose tag matches
        // none of the branches below.
        position.z = Mathf.Round(position.z / DepthStep) * DepthStep;

        // The decal branch is chosen only when localScale.x exactly equals 4.38, compared as
        // floats. These objects move 0.19 right and 0.19 down, and only Floor, Finish, Decay,
        // ObstacleFloor, Obstacle and Wall tags get a new z here.
        if (transform.localScale.x == TileW + 0.38f) // decals
        {
            position.x += 0.19f;
            position.y -= 0.19f;

            // Worked example for a Floor at tile centre (6, −2): the shift gives (6.19, −2.19),
            // and floor(−2.19/4) = −1. Then floor((16 − 6.19)/4) = 2, giving a tenths term of 0.2,
            // so z = 83 − 1 + 0.2 = 82.2. The bases are Floor/Finish/Decay 83, ObstacleFloor 82,
            // Wall 66 and Obstacle 60.
            if (transform.gameObject.tag == "Floor" || transform.gameObject.tag == "Finish" || transform.gameObject.tag == "Decay")
                position.z = 83 + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
            else if (transform.gameObject.tag == "ObstacleFloor")
                position.z = 82 + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
            else if (transform.gameObject.tag == "Obstacle")
                position.z = 60 + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
            else if (transform.gameObject.tag == "Wall")
                position.z = 66 + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
        }
        else
        {
            // Sphere, Diamond and Bug get the fixed z values 52, 51 and 50 with no tile term.
            // Switches use base 81 and amphoras base 40 with the row and column terms.
            if (transform.gameObject.tag == "Sphere") // spheres
                position.z = 52;
            else if (transform.gameObject.tag == "Diamond") // diamonds
                position.z = 51;
            else if (transform.gameObject.tag == "Bug") // bugs
                position.z = 50;
            else if (transform.gameObject.tag == "Switch") // switches
                position.z = 81 + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
            else if (transform.gameObject.tag == "Amphora") // amphoras
            {
                // The amphora z is computed before its offset of +0.4 in x and −0.25 in y, so the
                // offset does not change its row or column term.
                position.z = 40 + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
                position.x += TileW / 10;
                position.y -= TileH / 16;
            }
            else if (transform.gameObject.tag == "Plant1") // plant1
                position.z = plantZ + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
            else if (transform.gameObject.tag == "Plant2") // plant2
            {
                // For Plant2, Plant3 and Plant4 the offsets are applied before z is computed, so
                // they feed into the row and column terms. For example, x = 6 becomes 7, and
                // floor((16 − 7)/4) = 2.
                position.x += TileW / 4;
                position.y += TileH / 40;
                position.z = plantZ + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
            }
            else if (transform.gameObject.tag == "Plant3") // plant3
            {
                // The y shift of −0.4 is small enough that a centred y such as −2 still gives
                // floor(−2.4/4) = −1, the same row as without it.
                position.x += TileW / 4;
                position.y -= TileH / 10;
                position.z = plantZ + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
            }
            else if (transform.gameObject.tag == "Plant4") // plant4
            {
                // Plant4 moves only in x, by +1, before its z is derived.
                position.x += TileW / 4;
                position.z = plantZ + Mathf.FloorToInt(position.y / TileH) + Mathf.Floor((TileW * 4 - position.x) / TileW) / 10;
            }
        }

        // The result is written back only once, so every branch above works on the local copy.
        transform.position = position;
    }

    /// <summary>
    /// Each mode listed below rebuilds ButtonsVisible from scratch, and a MODE matching none of
    /// them leaves the previous value. Every name ends in '*'. After the mode branches, the editor
    /// selection may add more buttons, and then the selection marker and black layer are moved.
    /// </summary>
    private static void SetButtons() // show and hide buttons
    {
        bool submenu = false;

        if (MODE == MODE_EDITOR) // main
        {
            ButtonsVisible = "ButtonPlay*ButtonExit*ButtonSelect*ButtonFloor*ButtonActive*ButtonBugs*ButtonScene*";

            // Undo shows when at least one step exists. Redo shows only while RedoIndex is ahead
            // of UndoIndex.
            if (UndoIndex > 0)
                ButtonsVisible += "ButtonUndo*";
            if (RedoIndex > UndoIndex)
                ButtonsVisible += "ButtonRedo*";

            if (ButtonSelected != null)
            {
                // The submenu flag set in these three branches decides where blackLayer is placed
                // at the end.
                if (ButtonSelected.name == "ButtonActive") // active objects
                {
                    submenu = true;
                    ButtonsVisible += "ButtonActiveFinish*ButtonActiveGate*";

                    // Each extra button is added only when AchieveNotSet returns false for its
                    // number, 95 to 99 here.
                    if (!AchieveNotSet(95))
                        ButtonsVisible += "ButtonActiveTurn*";

                    if (!AchieveNotSet(96))
                        ButtonsVisible += "ButtonActiveRuins*";

                    if (!AchieveNotSet(97))
                        ButtonsVisible += "ButtonActiveDiamond*";

                    if (!AchieveNotSet(98))
                        ButtonsVisible += "ButtonActiveHole*ButtonActiveBall*";
                }
                else if (ButtonSelected.name == "ButtonBugs") // bugs
                {
                    submenu = true;
                    ButtonsVisible += "ButtonBug1*ButtonBug2*";

                    if (!AchieveNotSet(99))
                        ButtonsVisible += "ButtonBug3*";
                }
                else if (ButtonSelected.name == "ButtonScene") // scene objects
                {
                    submenu = true;
                    ButtonsVisible += "ButtonSceneWall*ButtonScenePalm*ButtonSceneVase*";
                }
            }
        }
        else if (MODE == MODE_PREVIEW)
        {
            ButtonsVisible = "ButtonPlay*";
        }
        else if (MODE == MODE_MENU)
        {
            ButtonsVisible = "ButtonMusic*ButtonSound*ButtonAchievs*";
        }
        else if (MODE == MODE_ACHIEVS)
        {
            // When moding is above zero, the achievements view shows only the three base buttons,
            // with no Stats, Topchart or page arrows.
            if (moding > 0)
            {
                ButtonsVisible = "ButtonMusic*ButtonSound*ButtonAchievs*";
            }
            else
            {
                ButtonsVisible = "ButtonMusic*ButtonSound*ButtonAchievs*ButtonStats*";

                if (INAPP_COMMUNITY)
                    ButtonsVisible += "ButtonTopchart*";

                // Page arrows appear only on the plain achievements list, not on the stats or top
                // chart views. For example, page 1 of 3 adds only ButtonRight.
                if (!MODE_ACHIEVS_Stats && !MODE_ACHIEVS_Topchart)
                {
                    if (achievPage > 1)
                        ButtonsVisible += "ButtonLeft*";

                    if (achievPage < achievPages)
                        ButtonsVisible += "ButtonRight*";
                }
            }
        }
        else if (MODE == MODE_PACK_SELECT)
        {
            if (moding > 0)
            {
                ButtonsVisible = "ButtonMusic*ButtonSound*ButtonAchievs*";
            }
            else
            {
                ButtonsVisible = "";

                // Each PackTab value 1, 2 and 3 uses its own page and page-count pair. Any other
                // PackTab shows no arrows.
                if ((PackTab == 1 && packOrigPage > 1) || (PackTab == 2 && packCommunityPage > 1) || (PackTab == 3 && packEditorPage > 1))
                    ButtonsVisible += "ButtonLeft*";

                if ((PackTab == 1 && packOrigPage < packOrigPages) || (PackTab == 2 && packCommunityPage < packCommunityPages) || (PackTab == 3 && packEditorPage < packEditorPages))
                    ButtonsVisible += "ButtonRight*";
            }
        }
        else if (MODE == MODE_PACK_SEARCH)
        {
            ButtonsVisible = "";

            if (searchPage > 1)
                ButtonsVisible += "ButtonLeft*";

            if (searchPage < searchPages)
                ButtonsVisible += "ButtonRight*";
        }
        else if (MODE == MODE_LEVEL_SELECT)
        {
            ButtonsVisible = "";

            // This replaces the empty list rather than appending, so in level select only tab 3
            // has a visible button.
            if (PackTab == 3)
                ButtonsVisible = "ButtonPackname*";
        }
        else if (MODE == MODE_PAUSE)
        {
            ButtonsVisible = "ButtonBackMenu*ButtonReload*";
        }
        else if (MODE == MODE_FINISHED)
        {
            ButtonsVisible = "ButtonBackMenu*ButtonReload*";
        }

        // A TileSelectedX of −1 means nothing is selected. The selection is dropped when both
        // layer 0 and layer 1 of the tile hold 0.
        if (MODE == MODE_EDITOR && TileSelectedX != -1) // selected objects
        {
            if ((levelEditor[TileSelectedX, TileSelectedY, 0] == 0) && (levelEditor[TileSelectedX, TileSelectedY, 1] == 0))
            {
                TileSelectedX = -1;
                // (40, 0, 34) is the same parking position the final else branch uses when no tile
                // is selected.
                selection.transform.position = new Vector3(40, 0, 34);
            }
            else
            {
                // The shown object is read from layer TileSelectedL, and ObjParam is reset so that
                // only bugs carry a parameter.
                ObjSelected = levelEditor[TileSelectedX, TileSelectedY, TileSelectedL];
                ObjParam = 0;

                // Switches get delete and rotate, gates delete and block, and bugs delete, rotate,
                // size and autorun. Codes 1-24 and 211-228 get delete and rotate, and anything
                // else gets delete only.
                if (ObjSelected >= 31 && ObjSelected <= 34)
                    ButtonsVisible += "ButtonDelete*ButtonRotate*";
                else if (ObjSelected >= 41 && ObjSelected <= 42)
                    ButtonsVisible += "ButtonDelete*ButtonBlock*";
                else if (ObjSelected >= 101 && ObjSelected <= 128)
                {
                    ButtonsVisible += "ButtonDelete*ButtonRotate*ButtonSize*ButtonAutorun*";
                    // For bugs, ObjParam comes from layer 2 of the same tile.
                    ObjParam = levelEditor[TileSelectedX, TileSelectedY, 2];
                }
                else if ((ObjSelected >= 1 && ObjSelected <= 24) || (ObjSelected >= 211 && ObjSelected <= 228))
                    ButtonsVisible += "ButtonDelete*ButtonRotate*";
                else
                    ButtonsVisible += "ButtonDelete*";

                // The marker is placed at x = −10 + 4·X and y = 14 − 4·Y, so rows go down the
                // screen. For example, tile (2, 1) puts it at (−2, 10, 34).
                selection.transform.position = new Vector3(-10 + TileSelectedX * 4, 14 - TileSelectedY * 4, 34);
            }
        }
        else
            selection.transform.position = new Vector3(40, 0, 34);

        ButtonChange = 2;

        // The black layer sits at x = 0 while the Active, Bugs or Scene submenu is open, and is
        // moved to x = 32 otherwise.
        if (submenu)
            blackLayer.transform.position = new Vector3(0, 0, 35);
        else
            blackLayer.transform.position = new Vector3(32, 0, 35);
    }
}
