using UnityEngine;
using System.Collections;
using System;

public partial class Game : MonoBehaviour
{
	/// <summary>
	/// Every tap on a Control object (and the back key's stand-ins for them) lands here. Control
	/// makes none of Button's checks, so taps during a transition are dropped, an open form or
	/// dialog takes only its own buttons, and the open inbox only Inbox and InboxLink.
	/// </summary>
	public static void ControlClicked(GameObject control) {

		// Flags the touch as consumed so the same press is not also handled as board input.
		ignoreTouching = true;
		if (moding != 0 || ModeSetting != 0 || pausing != 0) return;
		if (SETTING_Sound) audioSelect.Play ();

		if (NAMEFORM || SEARCHFORM || RATINGFORM) {
				int d = Array.IndexOf (new GameObject[] { SForm0, SForm1, SForm2, SForm3, SForm4, SForm5, SForm6, SForm7, SForm8, SForm9 }, control);
				if (control == DialogOK) {
						// Update's ModeSetting 92 closes the form and saves, searches or rates.
						ModeSetting = 92;
						moding = 0.01f;
				} else if (NAMEFORM) {
						// The arrows step through the word lists and wrap at both ends.
						if (control == Form1L || control == Form1R) {
								int i = Array.IndexOf (DATA_Names1, Name1) + (control == Form1R ? 1 : -1);
								Name1 = DATA_Names1 [(i + DATA_Names1.Length) % DATA_Names1.Length];
						} else if (control == Form2L || control == Form2R) {
								int i = Array.IndexOf (DATA_Names2, Name2) + (control == Form2R ? 1 : -1);
								Name2 = DATA_Names2 [(i + DATA_Names2.Length) % DATA_Names2.Length];
						}
				} else if (RATINGFORM) {
						if (d >= 0 && d <= 4) RatingStars = d + 1;
				} else if (d >= 0) {
						SearchString += d.ToString ();
				} else if (control == SFormDash) {
						SearchString += "-";
				} else if (control == SFormBack && SearchString.Length > 0) {
						SearchString = SearchString.Substring (0, SearchString.Length - 1);
				}
				return;
		}

		if (DIALOG) {
				// Update's ModeSetting 90 (yes), 91 (no) and 92 (OK) act on DialogType.
				if (control == DialogYes) ModeSetting = 90;
				else if (control == DialogNo) ModeSetting = 91;
				else if (control == DialogOK) ModeSetting = 92;
				else return;
				moding = 0.01f;
				return;
		}

		if (control == Inbox) {
				INBOX = !INBOX;
				if (INBOX) {
						STAT_LAST_MSG_READ = STAT_LAST_MSG_NUM;
						SaveSettingsAndStats ();
				}
				return;
		}
		if (INBOX) {
				if (control == InboxLink) Application.OpenURL (STAT_LAST_MSG_URL);
				return;
		}

		if (MODE == MODE_MENU) {
				if (control == panelCircle) {
						// Opens the panels (negative pausing) while ModeSetting 5 fades the menu out.
						SetViewMode (MODE_PACK_SELECT);
						ModeSetting = 5;
						moding = 1f;
						pausing = -4f;
						if (SETTING_Sound) audioPanelUp.Play ();
						SetPacks ();
				}

		} else if (MODE == MODE_PACK_SELECT) {
				int slot = Array.IndexOf (new GameObject[] { Pack1, Pack2, Pack3, Pack4, Pack5 }, control);
				int publish = Array.IndexOf (new GameObject[] { PackPublish1, PackPublish2, PackPublish3, PackPublish4, PackPublish5 }, control);
				int delete = Array.IndexOf (new GameObject[] { PackDelete1, PackDelete2, PackDelete3, PackDelete4, PackDelete5 }, control);
				if (control == panelCircle) {
						// Closing panels in MODE_MENU: Update's pausing end brings the menu back
						// with ModeSetting 2 once ModeSetting 6 is done.
						SetViewMode (MODE_MENU);
						ModeSetting = 6;
						moding = 1f;
						pausing = 4f;
						pauseBlink = 0f;
						pauseBlinkCount = 0;
						if (SETTING_Sound) audioPanelDown.Play ();
						SetPacks ();
				} else if (control == PackSelect) {
						PackTab = PackTab % 3 + 1;
						SetPacks ();
				} else if (slot >= 0 && PackTab == 1) {
						int p = (packOrigPage - 1) * 5 + slot + 1;
						// Packs 3, 4 and 5 need 30, 60 and 90 falcons, as SetPacks and GameGUI show.
						if (p >= 3 && falconCountORIG < (p - 2) * 30) {
								DialogParam = (p - 2) * 30;
								ShowDialog (4);
						} else {
								OpenPack (p, DATA_ORIG_Packs [p - 1]);
						}
				} else if (slot >= 0 && PackTab == 2) {
						int p = (packCommunityPage - 1) * 5 + slot + 1;
						if (!INAPP_COMMUNITY) {
								// "Gain Access!": the store answers through onMarketPurchase; Update
								// restores purchases 20 s later if access is still missing.
								com.soomla.unity.StoreInventory.BuyItem ("st_community4");
								inappTimeout = 0.01f;
						} else if (SETTING_Community_Packs_Count == 5 && p == 6) {
								com.soomla.unity.StoreInventory.BuyItem ("st_extraslots4");
						} else if (SETTING_Community_Packs [p - 1, 1] == string.Empty) {
								// "Available slot": the search downloads into the remembered slot.
								packSel = p;
								ModeSetting = 22;
								moding = 0.1f;
						} else {
								OpenPack (p, SETTING_Community_Packs [p - 1, 0]);
						}
				} else if (slot >= 0 && PackTab == 3) {
						int p = (packEditorPage - 1) * 5 + slot + 1;
						if (p > SETTING_Editor_Packs_Count) {
								// Once every row of SETTING_Editor_Packs is used, nothing is created.
								if (SETTING_Editor_Packs_Count == SETTING_Editor_Packs.GetLength (0)) return;
								// "Create new pack": unpublished, ten empty levels (state "4" as
								// ButtonExit gives an empty grid), nothing published yet.
								int n = SETTING_Editor_Packs_Count++;
								SETTING_Editor_Packs [n, 0] = DATA_Names1 [UnityEngine.Random.Range (0, DATA_Names1.Length)] + " " + DATA_Names2 [UnityEngine.Random.Range (0, DATA_Names2.Length)];
								SETTING_Editor_Packs [n, 1] = "0";
								SETTING_Editor_Packs [n, 2] = string.Empty;
								for (int i = 0; i < 10; i++) {
										SETTING_Editor_Packs [n, 2] += "#ST11#" + new string ('A', 68) + "#|";
								}
								SETTING_Editor_Packs [n, 3] = "4444444444";
								SETTING_Editor_Packs [n, 4] = string.Empty;
								SaveSettingsAndStats ();
								SetPacks ();
						} else {
								OpenPack (p, SETTING_Editor_Packs [p - 1, 0]);
						}
				} else if (publish >= 0) {
						packSel = (packEditorPage - 1) * 5 + publish + 1;
						// Publishing needs community access and every level test-played (state
						// "6"), the same test SetPacks uses to dim the button.
						if (!INAPP_COMMUNITY) {
								DialogCaption = "Community access needed";
								DialogText = "Gain access on the community tab to publish packs!";
								ShowDialog (5);
						} else if (SETTING_Editor_Packs [packSel - 1, 3].Trim () != "6666666666") {
								DialogCaption = "Pack not ready";
								DialogText = "Test-play all 10 levels before publishing!";
								ShowDialog (5);
						} else if (SETTING_Editor_Packs [packSel - 1, 1] == "0") {
								DialogCaption = "Publish pack?";
								DialogText = "Share this level pack with the community?";
								ShowDialog (6);
						} else {
								DialogCaption = "Publish again?";
								DialogText = "Replace the published version of this pack?";
								ShowDialog (7);
						}
				} else if (delete >= 0) {
						packSel = (packCommunityPage - 1) * 5 + delete + 1;
						DialogCaption = "Delete pack?";
						DialogText = "Remove this level pack from its slot?";
						ShowDialog (9);
				}

		} else if (MODE == MODE_LEVEL_SELECT) {
				if (control == panelCircle) {
						ModeSetting = 8;
						moding = 1f;
				} else if (control == SearchRating) {
						OpenForm ();
						SForm0.collider.enabled = true;
						SForm1.collider.enabled = true;
						SForm2.collider.enabled = true;
						SForm3.collider.enabled = true;
						SForm4.collider.enabled = true;
						RATINGFORM = true;
				} else if (control == AchievsBack) {
						// The tap point in GameGUI's design units (OnGUI's GUI.matrix: origin at the
						// screen centre, scaled by Screen.width/ORIG_SCREEN_W) against its level grid
						// of 160-wide cells every 200 units from (-480,-460).
						float sc = Screen.width / ORIG_SCREEN_W;
						float gx = (Input.mousePosition.x - Screen.width / 2) / sc + 480f;
						float gy = (Screen.height / 2 - Input.mousePosition.y) / sc + 460f;
						int col = Mathf.FloorToInt (gx / 200f);
						int row = Mathf.FloorToInt (gy / 200f);
						int rows = (PackTab != 1) ? 2 : ((packSel == 1) ? 1 : 5);
						if (col < 0 || col > 4 || row < 0 || row >= rows || gx - col * 200f > 160f || gy - row * 200f > 160f) return;
						int lev = row * 5 + col + 1;
						if (PackTab == 1) {
								// Only unlocked levels: "-" (open) or a finished rating "0" to "4".
								int index = OrigLevelIndex (packSel, lev);
								if (Array.IndexOf (new string[] { "-", "0", "1", "2", "3", "4" }, GetSettingValue (SETTING_ORIG_Levels, index)) < 0) return;
								levelCURRENT = DATA_ORIG_Levels [index];
						} else if (PackTab == 2) {
								levelCURRENT = SETTING_Community_Packs [packSel - 1, 5].Split ('|') [lev - 1];
						}
						levSel = lev;
						// ModeSetting 9 starts the level, 20 opens the editor on it, with a fresh
						// undo history as ButtonExit leaves it (LoadLevelFromString seeds it at -1).
						if (PackTab == 3) { UndoIndex = -1; RedoIndex = -1; }
						ModeSetting = (PackTab == 3) ? 20 : 9;
						moding = 0.5f;
				}

		} else if (MODE == MODE_PACK_SEARCH) {
				int row = Array.IndexOf (new GameObject[] { PackDownload1, PackDownload2, PackDownload3, PackDownload4, PackDownload5 }, control);
				if (control == panelCircle) {
						ModeSetting = 8;
						moding = 1f;
				} else if (control == SearchBar) {
						OpenForm ();
						SEARCHFORM = true;
						// ModeSetting 100 turns on the keypad.
						ModeSetting = 100;
						moding = 0.01f;
				} else if (control == SearchDownloads || control == SearchRating) {
						// Order 1 by downloads, 2 by rating; the same button again goes back to 0.
						int order = (control == SearchDownloads) ? 1 : 2;
						SearchOrder = (SearchOrder == order) ? 0 : order;
						ModeSetting = 22;
						moding = 0.01f;
				} else if (row >= 0) {
						row += (searchPage - 1) * 5;
						DownloadPackID = SEARCH_RESULTS [row, 0];
						DownloadPackNum = SEARCH_RESULTS [row, 1];
						DialogCaption = "Download pack?";
						DialogText = "Download " + DownloadPackID + "-" + DownloadPackNum + " into your slot?";
						ShowDialog (10);
				}

		} else if (control == panelCircle) {
				if (MODE == MODE_GAME) {
						// Pause: the panels close while ModeSetting 12 fades the overlay in.
						SetViewMode (MODE_PAUSE);
						STAT_TOTAL_Pauses++;
						UnPauseAudioInObjects (true);
						panelCircleOffsetX = 0f;
						ModeSetting = 12;
						moding = 1f;
						pausing = 4f;
						pauseBlink = 0f;
						pauseBlinkCount = 0;
						if (SETTING_Sound) audioPanelDown.Play ();
				} else if (MODE == MODE_PAUSE) {
						// Resume: the panels open, ModeSetting 13 fades the overlay out, and
						// Update's pausing end returns to MODE_GAME and resumes the sounds.
						ModeSetting = 13;
						moding = 1f;
						pausing = -4f;
						if (SETTING_Sound) audioPanelUp.Play ();
				} else if (MODE == MODE_FINISHED) {
						NextLevel ();
				}
		}
	}

	/// <summary>
	/// A form shows over DialogBlock, which takes the taps behind it, and closes with DialogOK.
	/// </summary>
	private static void OpenForm() {
		DialogBlock.renderer.enabled = true;
		DialogBlock.collider.enabled = true;
		DialogOK.renderer.enabled = true;
		DialogOK.collider.enabled = true;
		DialogOK.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.75f, 0.25f));
	}

	/// <summary>
	/// Index into DATA_ORIG_Levels and SETTING_ORIG_Levels: pack 1 holds levels 0 to 4, each later
	/// pack 25 levels from (packSel-2)*25+5, as LevelFinished and the N key count them.
	/// </summary>
	private static int OrigLevelIndex(int pack, int lev) {
		return ((pack == 1) ? 0 : (pack - 2) * 25 + 5) + lev - 1;
	}

	/// <summary>
	/// Selects a pack and moves to its level select (ModeSetting 7).
	/// </summary>
	private static void OpenPack(int pack, string name) {
		packSel = pack;
		packNameSel = name;
		ModeSetting = 7;
		moding = 1f;
	}

	/// <summary>
	/// The finish screen's next level, as the N debug key's code does it: on through the original
	/// packs (into one still locked by falcons as a tap on it does), or the next of a community
	/// pack's ten levels; past the last one, dialog type 2's path leads back.
	/// </summary>
	private static void NextLevel() {
		levSel++;
		bool addanim = false;
		if (PackTab == 1) {
				if (packSel == 1 && levSel > 5) { packSel = 2; levSel = 1; addanim = true; }
				if (packSel > 1 && levSel > 25) { packSel++; levSel = 1; addanim = true; }
		}
		if (PackTab == 1 && packSel > packOrigTotal) {
				packSel = packOrigTotal;
				levSel = 25;
		} else if (addanim && packSel >= 3 && CALCULATED_TOTAL_FALCONS < (packSel - 2) * 30) {
				// As a tap on the pack: the "Level pack locked" dialog, with the falcons counted
				// so far, and no level opens.
				falconCountORIG = CALCULATED_TOTAL_FALCONS;
				DialogParam = (packSel - 2) * 30;
				packSel--;
				levSel = 25;
				ShowDialog (4);
				return;
		} else if (PackTab == 2 && levSel > 10) {
				levSel = 10;
		} else {
				if (PackTab == 1) {
						levelCURRENT = DATA_ORIG_Levels [OrigLevelIndex (packSel, levSel)];
						packNameSel = DATA_ORIG_Packs [packSel - 1];
				} else {
						levelCURRENT = SETTING_Community_Packs [packSel - 1, 5].Split ('|') [levSel - 1];
				}
				tutorial = 0;
				SetViewMode (MODE_PAUSE);
				RandomizeBackgroundColor ();
				board.renderer.material.SetColor ("_Color", backgroundColor);
				ModeSetting = 10;
				nextLevel = true;
				moding = addanim ? 1f : 0.01f;
				return;
		}
		ModeSetting = 90;
		DialogType = 2;
		moding = 0.01f;
	}
}
