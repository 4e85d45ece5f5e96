/*
 * Lays out the five-slot pack menu and the pack search screen by switching renderers and colliders
 * of scene objects on and off and by moving texture offsets on their materials. SetPacks works out
 * page counts and, in pack select mode, how many of the five slots the current page fills. It then
 * sets each slot, sub label, status marker, publish button and delete button from rows of
 * SETTING_Editor_Packs or SETTING_Community_Packs. Outside pack select it hides all of these, and
 * in level select it shows the pack name and perhaps a rating button. SetSearch clamps the search
 * page and shows a download button per result row. Both read shared static state (MODE, PackTab,
 * page numbers, settings arrays) and end by calling SetButtons.
 */
using System;
using UnityEngine;
public partial class Game : MonoBehaviour
{
	//PUBLIC
	public static void  SetPacks (){
		WWWLoading.renderer.enabled= false;
		
		packEditorTotal= SETTING_Editor_Packs_Count + 1;//add 1 for back button
		// The float division 8/5f=1.6 is rounded up by Math.Ceiling, so a partly filled last page
		// still counts as a page.
		packEditorPages= (int)Math.Ceiling(packEditorTotal / 5f);
		
		packCommunityTotal= SETTING_Community_Packs_Count;
		// With INAPP_COMMUNITY off, the community tab counts as one slot on one page, whatever the
		// setting count says.
		if (!INAPP_COMMUNITY) {
			packCommunityTotal= 1;
		} else if (packCommunityTotal == 5) {
	         packCommunityTotal= 6;
	    }
		packCommunityPages= (int)Math.Ceiling(packCommunityTotal / 5f);
		
		// The game background is used only on the community tab while INAPP_COMMUNITY is off;
		// every other case gets the menu background. Both branches reset the colour to opaque
		// white after the material is swapped.
		if (MODE == MODE_PACK_SELECT && PackTab == 2 && !INAPP_COMMUNITY) {
			board.renderer.material= BackgroundGameMat;
			board.renderer.material.SetColor("_Color",
                new Color(1, 1, 1, 1));
		}
		else {
			board.renderer.material= BackgroundMenuMat;
			board.renderer.material.SetColor("_Color",
                new Color(1, 1, 1, 1)); 
		}
		
		// The first five packTimes entries are zeroed on every call, in any mode.
		for (int i= 0; i < 5; i++) {
			packTimes[i]= 0;
		}
		if (MODE == MODE_PACK_SELECT) {//Pack Select
			int numPacks= 5;
			// numPacks is the count of filled slots on the current page: the remainder on a short
			// last page, otherwise 5. Example: total 8 on page 2 gives 8<10, so 8%5=3; total 10 on
			// page 2 gives 10<10 false, so 5.
			if (PackTab == 1 && packOrigTotal < packOrigPage * 5) {
				numPacks= packOrigTotal % 5;
			}
			else if (PackTab == 2 && packCommunityTotal < packCommunityPage * 5) {
				numPacks= packCommunityTotal % 5;
			}
			else if (PackTab == 3 && packEditorTotal < packEditorPage * 5) {
				numPacks= packEditorTotal % 5;
			}
			// Each sub label is moved to 0.256276 below its own pack slot's y, keeping its x and
			// z, before the slots are shown or hidden.
			Pack1sub.transform.position= new Vector3(Pack1sub.transform.position.x, Pack1.transform.position.y - 0.256276f, Pack1sub.transform.position.z);
    
			Pack2sub.transform.position= new Vector3(Pack2sub.transform.position.x, Pack2.transform.position.y - 0.256276f, Pack2sub.transform.position.z);
    
			Pack3sub.transform.position= new Vector3(Pack3sub.transform.position.x, Pack3.transform.position.y - 0.256276f, Pack3sub.transform.position.z);
    
			Pack4sub.transform.position= new Vector3(Pack4sub.transform.position.x, Pack4.transform.position.y - 0.256276f, Pack4sub.transform.position.z);
    
			Pack5sub.transform.position= new Vector3(Pack5sub.transform.position.x, Pack5.transform.position.y - 0.256276f, Pack5sub.transform.position.z);
    
			// Community slots with in-app community on: a row whose column 1 is the empty string
			// gets offset y 0.125 and no sub label; any other value gets 0.375 with the sub label.
			// packIndx is the first row of the page, e.g. page 2 gives row 5.
			if (PackTab == 2 && INAPP_COMMUNITY) {//Packs
				     int packIndx= (packCommunityPage - 1) * 5;
			      	if (numPacks >= 1) {
			        	if (SETTING_Community_Packs[(packIndx), 1] == string.Empty) {
			        		Pack1.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.125f));
			        		Pack1.collider.enabled= true;
			          		Pack1sub.renderer.enabled= false;
			        	} else {
			        		Pack1.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.375f));
			          		Pack1.collider.enabled= true;
			          		Pack1sub.renderer.enabled= true;  
			        	}
			      	} else {
			        	Pack1.collider.enabled= false;
			        	Pack1sub.renderer.enabled= false;  
			      	}
			      	if (numPacks >= 2) {
			        	if (SETTING_Community_Packs[(packIndx + 1), 1] == string.Empty) {
			        		Pack2.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.125f));
			        		Pack2.collider.enabled= true;
			          		Pack2sub.renderer.enabled= false;  
			        	} else {
			        		Pack2.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.375f));
			          		Pack2.collider.enabled= true;
			          		Pack2sub.renderer.enabled= true;  
			        	}
			      	} else {
			        	Pack2.collider.enabled= false;
			        	Pack2sub.renderer.enabled= false;  
			      	}
			      	if (numPacks >= 3) {
			        	if (SETTING_Community_Packs[(packIndx + 2), 1] == string.Empty) {
			        		Pack3.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.125f));
			        		Pack3.collider.enabled= true;
			          		Pack3sub.renderer.enabled= false;  
			        	} else {
			        		Pack3.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.375f));
			          		Pack3.collider.enabled= true;
			          		Pack3sub.renderer.enabled= true;  
			        	}
			      	} else {
			        	Pack3.collider.enabled= false;
			        	Pack3sub.renderer.enabled= false;  
			      	}
			      	if (numPacks >= 4) {
			        	if (SETTING_Community_Packs[(packIndx + 3), 1] == string.Empty) {
			        		Pack4.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.125f));
			        		Pack4.collider.enabled= true;
			          		Pack4sub.renderer.enabled= false;  
			        	} else {
			        		Pack4.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.375f));
			          		Pack4.collider.enabled= true;
			          		Pack4sub.renderer.enabled= true; 
			        	}
			      	} else {
			        	Pack4.collider.enabled= false;
			        	Pack4sub.renderer.enabled= false;  
			      	}
			      	if (numPacks >= 5) {
			        	if (SETTING_Community_Packs[(packIndx + 4), 1] == string.Empty) {
			        		Pack5.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.125f));
			        		Pack5.collider.enabled= true;
			          		Pack5sub.renderer.enabled= false; 
			        	} else {
			        		Pack5.renderer.material.SetTextureOffset("_MainTex",
                            new Vector2(0, 0.375f));
			          		Pack5.collider.enabled= true;
			          		Pack5sub.renderer.enabled= true;
			        	}
			      	} else {
			        	Pack5.collider.enabled= false;
			        	Pack5sub.renderer.enabled= false;  
			      	}
			      	// In the padded five-pack case, slot 1 of page 2 is forced to offset 0.375 and
			      	// its sub label hidden, overriding what the row check above set for it.
			      	if (SETTING_Community_Packs_Count == 5 && packCommunityTotal == 6 &&
                        packCommunityPage== 2) {
			        	Pack1.renderer.material.SetTextureOffset("_MainTex",
                        new Vector2(0, 0.375f));
			        	Pack1sub.renderer.enabled= false;  
			      	}
		    } else {//Packs
		    	// Tabs 1 and 3, and tab 2 with in-app community off, give every filled slot offset
		    	// 0.375. Slot 1's sub label is hidden on tab 2 only.
		    	if (numPacks >= 1) {
			        Pack1.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2(0, 0.375f));
			        Pack1.collider.enabled= true;
			        Pack1sub.renderer.enabled= (PackTab != 2);
		    	} else {
			        Pack1.collider.enabled= false;
			        Pack1sub.renderer.enabled= false;  
		    	}
		    	if (numPacks >= 2) {
			        Pack2.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2(0, 0.375f));
			        Pack2.collider.enabled= true;
			        Pack2sub.renderer.enabled= true; 
		    	} else {
			        Pack2.collider.enabled= false;
			        Pack2sub.renderer.enabled= false;  
		    	}
		    	if (numPacks >= 3) {
			        Pack3.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2(0, 0.375f));
			        Pack3.collider.enabled= true;
			        Pack3sub.renderer.enabled= true; 
		    	} else {
			        Pack3.collider.enabled= false;
			        Pack3sub.renderer.enabled= false;  
		    	}
		    	if (numPacks >= 4) {
			        Pack4.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2(0, 0.375f));
			        Pack4.collider.enabled= true;
			        Pack4sub.renderer.enabled= true; 
		    	} else {
			        Pack4.collider.enabled= false;
			        Pack4sub.renderer.enabled= false;  
		    	}
		    	if (numPacks >= 5) {
			        Pack5.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2(0, 0.375f));
			        Pack5.collider.enabled= true;
			        Pack5sub.renderer.enabled= true;
		    	} else {
			        Pack5.collider.enabled= false;
			        Pack5sub.renderer.enabled= false;  
		    	}
		    }
		    // A slot is drawn exactly when it is clickable, because each renderer copies its
		    // collider's state.
		    Pack1.renderer.enabled=  Pack1.collider.enabled;
			Pack2.renderer.enabled=  Pack2.collider.enabled;
			Pack3.renderer.enabled=  Pack3.collider.enabled;
			Pack4.renderer.enabled=  Pack4.collider.enabled;
			Pack5.renderer.enabled=  Pack5.collider.enabled;
			// The pack name is hidden and unclickable in pack select mode.
			PackName.collider.enabled= false;
			PackName.renderer.enabled=  PackName.collider.enabled;
			
			// On tab 3 the pack name is moved to x -3.860199; on all other tabs it is centred at x
			// 0, with y and z kept.
			float packNamePosX= 0;
			if (PackTab == 3) {
				packNamePosX= -3.860199f;
			}
			PackName.transform.position= new Vector3(packNamePosX,
                PackName.transform.position.y,
                PackName.transform.position.z);
			
			// On tab 1, visible slots 3, 4 and 5 switch to offset 0.25 while falconCountORIG is
			// below 30, 60 and 90. Example: 45 changes slots 4 and 5, and slot 3 keeps 0.375. The
			// test goes by slot position, so it applies on every page.
			if (PackTab == 1) {
			    if (Pack3.renderer.enabled && falconCountORIG < 30) {
			        Pack3.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2(0, 0.25f));
			    }
			    if (Pack4.renderer.enabled && falconCountORIG < 60) {
			        Pack4.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2(0, 0.25f));
			    }
			    if (Pack5.renderer.enabled && falconCountORIG < 90) {
			        Pack5.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2(0, 0.25f));
			    }  
			}
			// -------------------------------------
			/////////////// PACK SUBS //////////////
			// -------------------------------------
			Packsubs= true;	
			// Status markers all start hidden and are switched on only by the per-tab checks
			// below.
			Pack1status.renderer.enabled= false;
			Pack2status.renderer.enabled= false;
			Pack3status.renderer.enabled= false;
			Pack4status.renderer.enabled= false;
			Pack5status.renderer.enabled= false;
			if (PackTab > 1) {
				if (PackTab == 3) {
					// On tab 3, slot k shows its sub label only when numPacks is at least k+1, and
					// slot 5 also needs a later page. Example: 7 packs give a total of 8, and page
					// 2 has numPacks 3, so only slots 1 and 2 get sub labels.
					Pack1sub.renderer.enabled= (numPacks >= 2);
			      	Pack2sub.renderer.enabled= (numPacks >= 3);
			      	Pack3sub.renderer.enabled= (numPacks >= 4);
			      	Pack4sub.renderer.enabled= (numPacks >= 5);
			      	Pack5sub.renderer.enabled= (numPacks >= 5 &&
                        packEditorPage< packEditorPages);
			      	
					// A visible editor row shows its status marker when its column 1 is anything
					// other than "0".
					if (Pack1sub.renderer.enabled && SETTING_Editor_Packs[((packEditorPage - 1) * 5), (1)] != "0") {
			      		Pack1status.renderer.enabled= true;  
					}
					if (Pack2sub.renderer.enabled && SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 1, (1)] != "0") {
			      		Pack2status.renderer.enabled= true;  
					}
					if (Pack3sub.renderer.enabled && SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 2, (1)] != "0") {
			      		Pack3status.renderer.enabled= true;  
					}
					if (Pack4sub.renderer.enabled && SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 3, (1)] != "0") {
			      		Pack4status.renderer.enabled= true;  
					}
					if (Pack5sub.renderer.enabled && SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 4, (1)] != "0") {
			      		Pack5status.renderer.enabled= true;  
					}
				}
				else if (PackTab == 2) {
					// Community status markers depend on the sub labels set earlier: a marker
					// shows only where the sub label is visible and the row's column 1 is
					// non-empty.
					if (Pack1sub.renderer.enabled && SETTING_Community_Packs[((packCommunityPage - 1) * 5), (1)] != string.Empty) {
			      		Pack1status.renderer.enabled= true;  
					}
					if (Pack2sub.renderer.enabled && SETTING_Community_Packs[((packCommunityPage - 1) * 5) + 1, (1)] != string.Empty) {
			      		Pack2status.renderer.enabled= true;  
					}
					if (Pack3sub.renderer.enabled && SETTING_Community_Packs[((packCommunityPage - 1) * 5) + 2, (1)] != string.Empty) {
			      		Pack3status.renderer.enabled= true;  
					}
					if (Pack4sub.renderer.enabled && SETTING_Community_Packs[((packCommunityPage - 1) * 5) + 3, (1)] != string.Empty) {
			      		Pack4status.renderer.enabled= true;  
					}
					if (Pack5sub.renderer.enabled && SETTING_Community_Packs[((packCommunityPage - 1) * 5) + 4, (1)] != string.Empty) {
			      		Pack5status.renderer.enabled= true;  
					}
				}
			}
			// The publish button shows on tab 3 for a visible row whose column 2 differs from
			// column 4. The && short-circuit means the editor array is only indexed on tab 3.
			PackPublish1.renderer.enabled= (PackTab == 3 && Pack1sub.renderer.enabled &&
                SETTING_Editor_Packs[((packEditorPage - 1) * 5), (2) ] != SETTING_Editor_Packs[((packEditorPage - 1) * 5), (4)]);
			PackPublish2.renderer.enabled= (PackTab == 3 && Pack2sub.renderer.enabled &&
                SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 1, (2)] != SETTING_Editor_Packs[((packEditorPage - 1) * 5 + 1), (4)]);
			PackPublish3.renderer.enabled= (PackTab == 3 && Pack3sub.renderer.enabled &&
                SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 2, (2)] != SETTING_Editor_Packs[((packEditorPage - 1) * 5 + 2), (4)]);
			PackPublish4.renderer.enabled= (PackTab == 3 && Pack4sub.renderer.enabled &&
                SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 3, (2)] != SETTING_Editor_Packs[((packEditorPage - 1) * 5 + 3), (4)]);
			PackPublish5.renderer.enabled= (PackTab == 3 && Pack5sub.renderer.enabled &&
                SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 4, (2)] != SETTING_Editor_Packs[((packEditorPage - 1) * 5 + 4), (4)]);		
			// Publish colliders copy their renderers, so hidden publish buttons cannot be clicked.
			PackPublish1.collider.enabled= PackPublish1.renderer.enabled;
			PackPublish2.collider.enabled= PackPublish2.renderer.enabled;
			PackPublish3.collider.enabled= PackPublish3.renderer.enabled;
			PackPublish4.collider.enabled= PackPublish4.renderer.enabled;
			PackPublish5.collider.enabled= PackPublish5.renderer.enabled;
			// Every delete button is reset to offset (0.5, 0.5) on each call, whether or not it
			// ends up shown.
			PackDelete1.renderer.material.SetTextureOffset("_MainTex",
                new Vector2(0.5f, 0.5f));
			PackDelete2.renderer.material.SetTextureOffset("_MainTex",
                new Vector2(0.5f, 0.5f));
			PackDelete3.renderer.material.SetTextureOffset("_MainTex",
                new Vector2(0.5f, 0.5f));
			PackDelete4.renderer.material.SetTextureOffset("_MainTex",
                new Vector2(0.5f, 0.5f));
			PackDelete5.renderer.material.SetTextureOffset("_MainTex",
                new Vector2(0.5f, 0.5f));
			// Delete buttons show only on tab 2, for a visible row with non-empty column 1; the
			// short-circuit keeps the community array from being read on other tabs.
			PackDelete1.renderer.enabled= (PackTab == 2 &&
                Pack1sub.renderer.enabled &&
                SETTING_Community_Packs[((packCommunityPage - 1) * 5), (1)] != string.Empty);
			PackDelete2.renderer.enabled= (PackTab == 2 &&
                Pack2sub.renderer.enabled &&
                SETTING_Community_Packs[((packCommunityPage - 1) * 5) + 1, (1)] != string.Empty);
			PackDelete3.renderer.enabled= (PackTab == 2 &&
                Pack3sub.renderer.enabled &&
                SETTING_Community_Packs[((packCommunityPage - 1) * 5) + 2, (1)] != string.Empty);
			PackDelete4.renderer.enabled= (PackTab == 2 &&
                Pack4sub.renderer.enabled &&
                SETTING_Community_Packs[((packCommunityPage - 1) * 5) + 3, (1)] != string.Empty);
			PackDelete5.renderer.enabled= (PackTab == 2 &&
                Pack5sub.renderer.enabled &&
                SETTING_Community_Packs[((packCommunityPage - 1) * 5) + 4, (1)] != string.Empty);
			// Delete colliders copy their renderers, matching the rule for publish buttons.
			PackDelete1.collider.enabled= PackDelete1.renderer.enabled;
			PackDelete2.collider.enabled= PackDelete2.renderer.enabled;
			PackDelete3.collider.enabled= PackDelete3.renderer.enabled;
			PackDelete4.collider.enabled= PackDelete4.renderer.enabled;
			PackDelete5.collider.enabled= PackDelete5.renderer.enabled;
		      
			//PUBLISH READY
			if (PackTab == 3) {
				if (PackPublish1.renderer.enabled) {
					if (SETTING_Editor_Packs[((packEditorPage - 1) * 5), (3)].Trim() == "6666666666") {
						PackPublish1.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 1));
			        } else {
				        PackPublish1.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 0.4f));
			        }
		        }
				if (PackPublish2.renderer.enabled) {
					if (SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 1, (3)].Trim() == "6666666666") {
						PackPublish2.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 1));
			        } else {
				        PackPublish2.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 0.4f));
			        }
		        }
				if (PackPublish3.renderer.enabled) {
					if (SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 2, (3)].Trim() == "6666666666") {
						PackPublish3.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 1));
			        } else {
				        PackPublish3.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 0.4f));
			        }
		        }
				if (PackPublish4.renderer.enabled) {
					if (SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 3, (3)].Trim() == "6666666666") {
						PackPublish4.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 1));
			        } else {
				        PackPublish4.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 0.4f));
			        }
		        }
				if (PackPublish5.renderer.enabled) {
					if (SETTING_Editor_Packs[((packEditorPage - 1) * 5) + 4, (3)].Trim() == "6666666666") {
						PackPublish5.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 1));
			        } else {
				        PackPublish5.renderer.material.SetColor("_Color",
                            new Color(1, 1, 1, 0.4f));
			        }
		        }
		    } 
		} else {//Level Select
			// Outside pack select, every slot, sub label, status marker, publish button, delete
			// button and rating control is hidden and made unclickable before level select mode is
			// checked.
			Pack1.collider.enabled= false;
			Pack2.collider.enabled= false;
			Pack3.collider.enabled= false;
			Pack4.collider.enabled= false;
			Pack5.collider.enabled= false;
			Pack1.renderer.enabled= Pack1.collider.enabled;
			Pack2.renderer.enabled= Pack2.collider.enabled;
			Pack3.renderer.enabled= Pack3.collider.enabled;
			Pack4.renderer.enabled= Pack4.collider.enabled;
			Pack5.renderer.enabled= Pack5.collider.enabled;
			Pack1sub.renderer.enabled= false;
			Pack2sub.renderer.enabled= false;
			Pack3sub.renderer.enabled= false;
			Pack4sub.renderer.enabled= false;
			Pack5sub.renderer.enabled= false;
			PackName.collider.enabled= false;
			PackName.renderer.enabled=  PackName.collider.enabled;
			
			Pack1status.renderer.enabled= false;
			Pack2status.renderer.enabled= false;
			Pack3status.renderer.enabled= false;
			Pack4status.renderer.enabled= false;
			Pack5status.renderer.enabled= false;
			PackPublish1.renderer.enabled= false;
			PackPublish1.collider.enabled= false;
			PackPublish2.renderer.enabled= false;
			PackPublish2.collider.enabled= false;
			PackPublish3.renderer.enabled= false;
			PackPublish3.collider.enabled= false;
			PackPublish4.renderer.enabled= false;
			PackPublish4.collider.enabled= false;
			PackPublish5.renderer.enabled= false;
			PackPublish5.collider.enabled= false;
			PackDelete1.renderer.enabled= false;
			PackDelete2.renderer.enabled= false;
			PackDelete3.renderer.enabled= false;
			PackDelete4.renderer.enabled= false;
			PackDelete5.renderer.enabled= false;
			PackDelete1.collider.enabled= false;
			PackDelete2.collider.enabled= false;
			PackDelete3.collider.enabled= false;
			PackDelete4.collider.enabled= false;
			PackDelete5.collider.enabled= false;
			SearchRating.collider.enabled= false;
			SearchRating.renderer.enabled= false;
			//LEVEL SELECT
			if (MODE == MODE_LEVEL_SELECT) {
				PackName.collider.enabled= true;
			    PackName.renderer.enabled=  PackName.collider.enabled;
			    
			    PackName.renderer.material.SetTextureOffset("_MainTex",
                new Vector2(0, 0.375f));
				// The rating button appears at (0, -5) for a community pack when RATING is false,
				// column 4 of the selected row is empty, and the row's column 1 value wrapped in
				// asterisks is not in SETTING_Community_Packs_Rated. packSel is 1-based, so
				// packSel 3 reads row 2.
				if (PackTab == 2 && !RATING &&
                    SETTING_Community_Packs[(packSel - 1), (4)] == string.Empty &&
                    !SETTING_Community_Packs_Rated.Contains("*" + SETTING_Community_Packs[
                        (packSel - 1), (1)] + "*")) {
					SearchRating.collider.enabled= true;
			      	SearchRating.renderer.enabled= true;
			      	SearchRating.transform.position= new Vector3(0, -5, SearchRating.transform.position.z);
			      	
			      	SearchRating.renderer.material.SetTextureOffset("_MainTex",
                    new Vector2(0.25f, 0.25f));
				}
			}
		}
		// SetButtons runs only after every visibility flag above is final.
		SetButtons();
	}

	/// <summary>
	/// Shows or hides the search bar, sort buttons and five download buttons for MODE, and clamps
	/// searchPage to the result count.
	/// </summary>
	public static void SetSearch (){
		
		// Example: 12 results give ceil(12/5)=3 pages, and a searchPage of 5 drops to 3. With 0
		// results there are 0 pages, so the page first drops to 0 and then the lower bound lifts
		// it to 1; that order keeps the page at 1 or above.
		searchPages= (int)Math.Ceiling(SEARCH_TOTAL / 5f);
		if (searchPage > searchPages) {
			searchPage= searchPages;
		}
		if (searchPage < 1) {
			searchPage= 1;
		}
		// In search mode the bar, the rating button (moved to its search position) and the
		// downloads button are shown.
		if (MODE== MODE_PACK_SEARCH) {
			SearchBar.renderer.enabled= true;
		    SearchRating.renderer.enabled= true;
		    SearchRating.transform.position= new Vector3(6.470576f, 12.25486f,
                SearchRating.transform.position.z);
		    SearchDownloads.renderer.enabled= true;
		    
		    // SearchStatus values 0 to 3 hide all download buttons; any other status shows them
		    // per result row.
		    if (SearchStatus == 0 || SearchStatus == 1 ||
                SearchStatus == 2 || SearchStatus == 3) {
		    	PackDownload1.renderer.enabled= false;  
				PackDownload2.renderer.enabled= false;
				PackDownload3.renderer.enabled= false;  
				PackDownload4.renderer.enabled= false;
				PackDownload5.renderer.enabled= false;  
		    }
		    else {
		    	// Same remainder rule as SetPacks: 12 results on page 3 give 12<15, so 12%5=2
		    	// filled slots.
		    	int numPacks= 5;
				if (SEARCH_TOTAL < searchPage * 5) {
					numPacks= SEARCH_TOTAL % 5;
				}
			    // A download button needs a filled slot and column 7 of its result row equal to
			    // "0"; the && short-circuit keeps empty slots from indexing SEARCH_RESULTS.
			    PackDownload1.renderer.enabled=  numPacks >= 1 && SEARCH_RESULTS[((searchPage - 1) * 5), (7)] == "0";
				PackDownload2.renderer.enabled= numPacks >= 2 && SEARCH_RESULTS[((searchPage - 1) * 5) + 1, (7)] == "0";
				PackDownload3.renderer.enabled= numPacks >= 3 && SEARCH_RESULTS[((searchPage - 1) * 5) + 2, (7)] == "0";
				PackDownload4.renderer.enabled= numPacks >= 4 && SEARCH_RESULTS[((searchPage - 1) * 5) + 3, (7)] == "0";
				PackDownload5.renderer.enabled= numPacks >= 5 && SEARCH_RESULTS[((searchPage - 1) * 5) + 4, (7)] == "0";
			}
		}
		else {
			SearchBar.renderer.enabled= false;
			SearchRating.renderer.enabled= false;
			SearchDownloads.renderer.enabled= false;
			SearchBar.collider.enabled= false;
			PackDownload1.renderer.enabled= false;  
			PackDownload2.renderer.enabled= false;
			PackDownload3.renderer.enabled= false;  
			PackDownload4.renderer.enabled= false;
			PackDownload5.renderer.enabled= false;  
		}
		// Colliders copy renderers for every search control, so this runs after both branches
		// above have settled visibility.
		SearchBar.collider.enabled= SearchBar.renderer.enabled;
		SearchRating.collider.enabled= SearchRating.renderer.enabled;
		SearchDownloads.collider.enabled= SearchDownloads.renderer.enabled;
		PackDownload1.collider.enabled= PackDownload1.renderer.enabled;
		PackDownload2.collider.enabled= PackDownload2.renderer.enabled;
		PackDownload3.collider.enabled= PackDownload3.renderer.enabled;
		PackDownload4.collider.enabled= PackDownload4.renderer.enabled;
		PackDownload5.collider.enabled= PackDownload5.renderer.enabled;
		// Download buttons always use offset (0.5, 0.25), set whether or not they are visible.
		PackDownload1.renderer.material.SetTextureOffset("_MainTex",
            new Vector2(0.5f, 0.25f));
		PackDownload2.renderer.material.SetTextureOffset("_MainTex",
            new Vector2(0.5f, 0.25f));
		PackDownload3.renderer.material.SetTextureOffset("_MainTex",
            new Vector2(0.5f, 0.25f));
		PackDownload4.renderer.material.SetTextureOffset("_MainTex",
            new Vector2(0.5f, 0.25f));
		PackDownload5.renderer.material.SetTextureOffset("_MainTex",
            new Vector2(0.5f, 0.25f));
	    // The rating button uses offset 0.375 only when SearchOrder is 2, and the downloads button
	    // uses 0.125 only when SearchOrder is 1; all other values give 0.25 and 0.
	    if (SearchOrder == 2) {
	    	SearchRating.renderer.material.SetTextureOffset("_MainTex",
            new Vector2(0.375f, 0.25f));
	    }
	    else {
	    	SearchRating.renderer.material.SetTextureOffset("_MainTex",
            new Vector2(0.25f, 0.25f));
	    }
	    if (SearchOrder == 1) {
	    	SearchDownloads.renderer.material.SetTextureOffset("_MainTex",
            new Vector2(0.125f, 0.25f));
	    }
	    else {
	    	SearchDownloads.renderer.material.SetTextureOffset("_MainTex",
            new Vector2(0, 0.25f));
	    }
	// SetButtons is called last, after all search visibility and offsets are in place.
	SetButtons ();
	}
}
