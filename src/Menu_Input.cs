using UnityEngine;
using UnityEngine.UI;

public class Menu_Input : MonoBehaviour {

	//References to objects that we want to access and communicate with, or that we need in the Start function.
	public GameObject gameEventObject;
	private GameEvent_Master gameEventMaster;
	private MenuUI menuUI;
	private ConfirmationScreen confirmationScreen;

	// FUNCTIONS

	void SetInitialReferences() 
	{
		gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
		menuUI = GetComponent<MenuUI>();
		confirmationScreen = GetComponentInChildren<ConfirmationScreen>();
	}

	// UPDATE LOOP FUNCTIONS

	private void OnEnable() 
	{
		SetInitialReferences();
	}

	private void OnDisable() 
	{

	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// What happens if we press up on the keyboard? Will call a command that chooses the next stat in our menu.
		if (Input.GetKeyDown(KeyCode.UpArrow) && menuUI.queryIsActive == false)
		{
			// We check to see if our player stats menu or our player inventory menu is currently selected.
			if (menuUI.currentSelectedStat == 0)
			{
				switch(menuUI.currentSelectedSlot)
				{
				// Player is on the first slot of our player inventory menu and we will likewise check to see what spot we are on in the augment panel.
				case 0:
					switch(menuUI.currentSelectedAugment)
					{
					case 0:
						break;
					case 1:
						break;
					case 2:
						menuUI.currentSelectedAugment--;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(1);
						break;
					case 3:
						menuUI.currentSelectedAugment--;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(2);
						break;
					default:
						break;
					}
					break;
					
				case 1:
					switch(menuUI.currentSelectedAugment)
					{
					case 11:
						break;
					case 0:
						menuUI.currentSelectedSlot--;
						menuUI.ChangeSlotSelection(menuUI.currentSelectedSlot);
						break;
					case 12:
						menuUI.currentSelectedAugment--;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(11);
						break;
					case 13:
						menuUI.currentSelectedAugment--;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(12);
						break;
					default:
						break;
					}
					break;
					
				case 2:
					switch(menuUI.currentSelectedAugment)
					{
					case 21:
						break;
					case 0:
						menuUI.currentSelectedSlot--;
						menuUI.ChangeSlotSelection(menuUI.currentSelectedSlot);
						break;
					case 22:
						menuUI.currentSelectedAugment--;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(21);
						break;
					case 23:
						menuUI.currentSelectedAugment--;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(22);
						break;
					default:
						break;
					}
					break;
					
				case 3:
					switch(menuUI.currentSelectedAugment)
					{
					case 31:
						break;
					case 0:
						menuUI.currentSelectedSlot--;
						menuUI.ChangeSlotSelection(menuUI.currentSelectedSlot);
						break;
					case 32:
						menuUI.currentSelectedAugment--;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(31);
						break;
					case 33:
						menuUI.currentSelectedAugment--;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(32);
						break;
					default:
						break;
					}
					break;
				case 15:
					menuUI.ChangeSlotSelection(10);
					break;
				case 16:
					menuUI.ChangeSlotSelection(11);
					break;
				case 17:
					menuUI.ChangeSlotSelection(12);
					break;
				case 18:
					menuUI.ChangeSlotSelection(13);
					break;
				case 19:
					menuUI.ChangeSlotSelection(14);
					break;
				default:
					break;
				}
			}
			else
			switch(menuUI.currentSelectedStat)
			{
			case 2:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(1);
				break;
				
			case 3:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(2);
				break;
				
			case 4:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(3);
				break;
				
			case 5:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(4);
				break;
				
			case 6:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(5);
				break;
				
			default:
				break;
			}
		}
		
		// For All Other Stat Commands
		
		// What happens if we press left on the keyboard? Will call a command that we are looking at the page to spend our points at.
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			if(menuUI.queryIsActive == false)
			{
				// We check to see if our player stats menu or our player inventory menu is currently selected.
				if (menuUI.currentSelectedStat == 0)
				{
					switch(menuUI.currentSelectedSlot)
					{
						
						// If we're on one of our stat boxes, we either leave the augment panel or jump to the stat menu.
						case 0:
						if (menuUI.currentSelectedAugment != 0) // Augment 0 is our special case, we don't use it.
						{
							menuUI.currentSelectedAugment = 0;
							menuUI.ChangeAugmentSelection(0);
						}
						else if (gameEventMaster.playerAvailableStatPoints >= 1)
						{
							menuUI.ChangeStatSelection(1);
							menuUI.TurnOffWeaponSlots();
						}
						break;
						
						case 1:
						if (menuUI.currentSelectedAugment != 0) // Augment 0 is our special case, we don't use it.
						{
							menuUI.currentSelectedAugment = 0;
							menuUI.ChangeAugmentSelection(0);
						}
						else if (gameEventMaster.playerAvailableStatPoints >= 1)
						{
							menuUI.ChangeStatSelection(1);
							menuUI.TurnOffWeaponSlots();
						}
						break;
						
						case 2:
						if (menuUI.currentSelectedAugment != 0) // Augment 0 is our special case, we don't use it.
						{
							menuUI.currentSelectedAugment = 0;
							menuUI.ChangeAugmentSelection(0);
						}
						else if (gameEventMaster.playerAvailableStatPoints >= 1)
						{
							menuUI.ChangeStatSelection(1);
							menuUI.TurnOffWeaponSlots();
						}
						break;
						
						case 3:
						if (menuUI.currentSelectedAugment != 0) // Augment 0 is our special case, we don't use it.
						{
							menuUI.currentSelectedAugment = 0;
							menuUI.ChangeAugmentSelection(0);
						}
						else if (gameEventMaster.playerAvailableStatPoints >= 1)
						{
							menuUI.ChangeStatSelection(1);
							menuUI.TurnOffWeaponSlots();
						}
						break;
						
						// And if we're on the left most part of our player inventory, then we jump back to the augment menu.
					case 10:
						menuUI.ChangeSlotSelection(0);
						menuUI.currentSelectedAugment = 1;
						menuUI.ChangeAugmentSelection(1);
						break;
					case 11:
						menuUI.ChangeSlotSelection(10);
						break;
					case 12:
						menuUI.ChangeSlotSelection(11);
						break;
					case 13:
						menuUI.ChangeSlotSelection(12);
						break;
					case 14:
						menuUI.ChangeSlotSelection(13);
						break;
					case 15:
						menuUI.ChangeSlotSelection(2);
						menuUI.currentSelectedAugment = 21;
						menuUI.ChangeAugmentSelection(21);
						break;
					case 16:
						menuUI.ChangeSlotSelection(15);
						break;
					case 17:
						menuUI.ChangeSlotSelection(16);
						break;
					case 18:
						menuUI.ChangeSlotSelection(17);
						break;
					case 19:
						menuUI.ChangeSlotSelection(18);
						break;
					default:
						break;
					}
				}
			}
			else
			{
				if (confirmationScreen.optionSelected == 2)
				{
				confirmationScreen.ToggleSelection(1);
				}
			}
		}
		
		// DOWN ARROW FUNCTIONS
		
		// What happens if we press down on the keyboard? Will call a command that chooses the previous stat in our menu.
		if (Input.GetKeyDown(KeyCode.DownArrow) && menuUI.queryIsActive == false)
		{
			// We check to see if our player stats menu or our player inventory menu is currently selected.
			if (menuUI.currentSelectedStat == 0)
			{
				switch(menuUI.currentSelectedSlot)
				{
					// Player is on the first slot of our player inventory menu and we will likewise check to see what spot we are on in the augment panel.
					case 0:
					switch(menuUI.currentSelectedAugment)
					{
					case 3:
						break;
					case 0:
						menuUI.currentSelectedSlot++;
						menuUI.ChangeSlotSelection(menuUI.currentSelectedSlot);
						break;
					case 1:
						menuUI.currentSelectedAugment = 2;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(2);
						break;
					case 2:
						menuUI.currentSelectedAugment = 3;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(3);
						break;
					default:
						break;
					}
					break;
						
					case 1:
					switch(menuUI.currentSelectedAugment)
					{
					case 13:
						break;
					case 0:
						menuUI.currentSelectedSlot++;
						menuUI.ChangeSlotSelection(menuUI.currentSelectedSlot);
						break;
					case 11:
						menuUI.currentSelectedAugment++;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(12);
						break;
					case 12:
						menuUI.currentSelectedAugment++;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(13);
						break;
					default:
						break;
					}
					break;
						
					case 2:
					switch(menuUI.currentSelectedAugment)
					{
					case 23:
						break;
					case 0:
						menuUI.currentSelectedSlot++;
						menuUI.ChangeSlotSelection(menuUI.currentSelectedSlot);
						break;
					case 21:
						menuUI.currentSelectedAugment++;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(22);
						break;
					case 22:
						menuUI.currentSelectedAugment++;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(23);
						break;
					default:
						break;
					}
					break;
						
					case 3:
					switch(menuUI.currentSelectedAugment)
					{
					case 33:
						break;
					case 0:
						break;
					case 31:
						menuUI.currentSelectedAugment++;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(32);
						break;
					case 32:
						menuUI.currentSelectedAugment++;
						// And then we'll take "currentSelectedAugment" as our index reference to change our selection.
						menuUI.ChangeAugmentSelection(0);
						menuUI.ChangeAugmentSelection(33);
						break;
					default:
						break;
					}
					break;
				case 10:
					menuUI.ChangeSlotSelection(15);
					break;
				case 11:
					menuUI.ChangeSlotSelection(16);
					break;
				case 12:
					menuUI.ChangeSlotSelection(17);
					break;
				case 13:
					menuUI.ChangeSlotSelection(18);
					break;
				case 14:
					menuUI.ChangeSlotSelection(19);
					break;
				default:
					break;
				}
			}
			else
			switch(menuUI.currentSelectedStat)
			{
			case 1:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(2);
				break;
				
			case 2:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(3);
				break;
				
			case 3:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(4);
				break;
				
			case 4:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(5);
				break;
				
			case 5:
				menuUI.ChangeStatSelection(0);
				menuUI.ChangeStatSelection(6);
				break;
				
			default:
				break;
			}
		}
		
		// RIGHT ARROW FUNCTIONS
		
		// What happens if we press right on the keyboard? Will call a command that we take us away from our stats screen.
		if (Input.GetKeyDown(KeyCode.RightArrow)) 
		{
			if(menuUI.queryIsActive == false)
			{
				// We check to see if our player stats menu or our player inventory menu is currently selected.
				if (menuUI.currentSelectedStat == 0)
				{
					switch(menuUI.currentSelectedSlot)
					{
					// Player is on the first slot of our player inventory menu and we will likewise check to see what spot we are on in the augment panel.
					case 0:
						if (menuUI.currentSelectedAugment == 0)
						{
							menuUI.currentSelectedAugment = 1;
							menuUI.ChangeAugmentSelection(1);
						}
						else
						{
							menuUI.currentSelectedAugment = 0;
							menuUI.ChangeAugmentSelection(0);
							menuUI.ChangeSlotSelection(10);
						}
						break;
						
					case 1:
						if (menuUI.currentSelectedAugment == 0)
						{
							menuUI.currentSelectedAugment = 11;
							menuUI.ChangeAugmentSelection(11);
						}
						else
						{
							menuUI.currentSelectedAugment = 0;
							menuUI.ChangeAugmentSelection(0);
							menuUI.ChangeSlotSelection(10);
						}
						break;
						
					case 2:
						if (menuUI.currentSelectedAugment == 0)
						{
							menuUI.currentSelectedAugment = 21;
							menuUI.ChangeAugmentSelection(21);
						}
						else
						{
							menuUI.currentSelectedAugment = 0;
							menuUI.ChangeAugmentSelection(0);
							menuUI.ChangeSlotSelection(15);
						}
						break;
						
					case 3:
						if (menuUI.currentSelectedAugment == 0)
						{
							menuUI.currentSelectedAugment = 31;
							menuUI.ChangeAugmentSelection(31);
						}
						else
						{
							menuUI.currentSelectedAugment = 0;
							menuUI.ChangeAugmentSelection(0);
							menuUI.ChangeSlotSelection(15);
						}
						break;
						
						// Moving right through the slots of our player inventory.
					case 10:
						menuUI.ChangeSlotSelection(11);
						break;
					case 11:
						menuUI.ChangeSlotSelection(12);
						break;
					case 12:
						menuUI.ChangeSlotSelection(13);
						break;
					case 13:
						menuUI.ChangeSlotSelection(14);
						break;
					case 15:
						menuUI.ChangeSlotSelection(16);
						break;
					case 16:
						menuUI.ChangeSlotSelection(17);
						break;
					case 17:
						menuUI.ChangeSlotSelection(18);
						break;
					case 18:
						menuUI.ChangeSlotSelection(19);
						break;
					default:
						break;
					}
				}
				else
				{
					// 	When we press right while on the stat menu, we'll reset our selection and take us to the first slot.
					menuUI.ChangeSlotSelection(0);
					menuUI.ChangeStatSelection(0);
				}
			}
			else
			{
				if (confirmationScreen.optionSelected == 1)
				{
					confirmationScreen.ToggleSelection(2);
				}
			}
		}
		
		// Handles Enter Key Pressed Down
		// If Confirmation Box Is Active, Then We Can Handle Input For That
		// If Confirmation Box Is Inactive, Handle Input For Player Stat Screen
		
		// ENTER BUTTON COMMANDS
		
		if (Input.GetKeyDown(KeyCode.Return))
		{
			if (menuUI.queryIsActive == false)
			{
				switch(menuUI.currentSelectedStat)
				{
					// Query Up Screen To Ask Player If They Can Level Up Health
				case 1:
					menuUI.queryIsActive = true;
					gameEventMaster.CallGameOptionQueryEvent();
					break;
					
					// Query Up Screen To Ask Player If They Can Level Up Strength
				case 2:
					menuUI.queryIsActive = true;
					gameEventMaster.CallGameOptionQueryEvent();
					break;
					
					// Query Up Screen To Ask Player If They Can Level Up Agility
				case 3:
					menuUI.queryIsActive = true;
					gameEventMaster.CallGameOptionQueryEvent();
					break;
					
					// Query Up Screen To Ask Player If They Can Level Up Energy
				case 4:
					menuUI.queryIsActive = true;
					gameEventMaster.CallGameOptionQueryEvent();
					break;
					
					// Query Up Screen To Ask Player If They Can Level Up Resiliency
				case 5:
					menuUI.queryIsActive = true;
					gameEventMaster.CallGameOptionQueryEvent();
					break;
					
					// Query Up Screen To Ask Player If They Can Level Up Luck
				case 6:
					menuUI.queryIsActive = true;
					gameEventMaster.CallGameOptionQueryEvent();
					break;
					
				case 0:
					break;
					
				default:
					break;
				}	
			}
			else // queryIsActive == true
			{
				if(confirmationScreen.optionSelected == 1) // We are currently confirming what action we should be taking.
				{
					Debug.Log("We've selected to confirm our option");
					gameEventMaster.CallGameOptionConfirmEvent();
				}	
				else if (confirmationScreen.optionSelected == 2) // We are currently declining what action we should be taking.
				{
					Debug.Log("We've selected to decline our option");
					gameEventMaster.CallGameOptionDeclineEvent();
				}
			}
		}
	}
}
