using UnityEngine;
using System;

public partial class Game : MonoBehaviour {

	// Called by the editor's Select tiles on a press, and again for each tile entered while the
	// touch is held. touching still holds the previous frame's state here: false on a fresh press,
	// true while dragging.
	public static void SelectTile(int x, int y) {

		// A touch that began on a button does not act on the board.
		if (ignoreTouching) return;

		if (ButtonSelected == null) {
				if (touching && TileSelectedX != -1) {
						// Drag: the selected content follows the touch. Every step starts again from
						// the level as it was when the drag began, so tiles passed over stay as they
						// were and the whole drag is one undo step.
						if (x == TileSelectedX && y == TileSelectedY) return;
						byte v = levelEditor [TileSelectedX, TileSelectedY, TileSelectedL];
						byte p = levelEditor [TileSelectedX, TileSelectedY, 2];
						if (TileSelectedL == 1 && !StandsOn (v, levelEditor [x, y, 0])) return;
						if (dragStartLevelData == string.Empty) {
								dragStartLevelData = SaveLevelToString ();
								dragStartX = TileSelectedX;
								dragStartY = TileSelectedY;
								dragStartL = TileSelectedL;
								dragStartUndo = UndoIndex;
						}
						LoadLevelFromString (dragStartLevelData);
						levelEditor [dragStartX, dragStartY, dragStartL] = 0;
						if (dragStartL == 1) levelEditor [dragStartX, dragStartY, 2] = 0;
						PutOnTile (x, y, dragStartL, v, p);
						TileSelectedX = x;
						TileSelectedY = y;
						UndoIndex = dragStartUndo;
						ReloadLevel ();
				} else if (touching) {
						// a swipe that began on an empty tile selects nothing on its way
						return;
				} else if (levelEditor [x, y, 0] == 0 && levelEditor [x, y, 1] == 0) {
						// empty tile deselects
						TileSelectedX = -1;
				} else {
						TileSelectedX = x;
						TileSelectedY = y;
						TileSelectedL = (levelEditor [x, y, 1] != 0) ? 1 : 0;
						if (SETTING_Sound) audioSelect.Play ();
				}
				SetButtons ();
				return;
		}

		// Placing: tiles go to layer 0, objects to layer 1 with their start parameter in layer 2.
		string n = ButtonSelected.name;
		byte code = 0;
		byte param = 0;
		int layer = 1;
		if (n == "ButtonBug1") code = 101;
		else if (n == "ButtonBug2") code = 111;
		else if (n == "ButtonBug3") { code = 121; param = 2; }	// golden scarabs always move
		else if (n == "ButtonActiveDiamond") code = 200;
		else if (n == "ButtonActiveBall") code = 201;
		else if (n == "ButtonScenePalm") code = 211;
		else if (n == "ButtonSceneVase") code = 221;
		else {
				layer = 0;
				if (n == "ButtonFloor") code = 1;
				else if (n == "ButtonSceneWall") code = 11;
				else if (n == "ButtonActiveTurn") code = 31;
				else if (n == "ButtonActiveGate") code = 41;
				else if (n == "ButtonActiveHole") code = 43;
				else if (n == "ButtonActiveRuins") code = 44;
				else if (n == "ButtonActiveFinish") code = 99;
		}
		// group buttons (their submenu is open) place nothing
		if (code == 0) return;

		// A palm stands on grass, so it brings its grass along.
		if (code == 211 && !StandsOn (code, levelEditor [x, y, 0])) PutOnTile (x, y, 0, 21, 0);
		if (layer == 1 && !StandsOn (code, levelEditor [x, y, 0])) return;
		PutOnTile (x, y, layer, code, param);
		if (SETTING_Sound) audioSelect.Play ();
		ReloadLevel ();
	}

	// What stands on what, as GenerateRandomLevel builds it: palms on grass; vases, diamonds and
	// balls on floor; bugs on floor, grass, turns, open gates and ruins.
	private static bool StandsOn(byte obj, byte tile) {
		if (obj >= 211 && obj <= 214) return (tile >= 21 && tile <= 24);
		if (obj >= 200) return (tile >= 1 && tile <= 8);
		if (obj >= 101) return (tile >= 1 && tile <= 8) || (tile >= 21 && tile <= 24) || (tile >= 31 && tile <= 34) || tile == 42 || tile == 44;
		return true;
	}

	// A new tile takes away an object that cannot stand on it.
	private static void PutOnTile(int x, int y, int layer, byte code, byte param) {
		levelEditor [x, y, layer] = code;
		if (layer == 1) {
				levelEditor [x, y, 2] = param;
		} else if (!StandsOn (levelEditor [x, y, 1], code)) {
				levelEditor [x, y, 1] = 0;
				levelEditor [x, y, 2] = 0;
		}
	}
}
