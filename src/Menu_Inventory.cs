using UnityEngine;
using UnityEngine.UI;

public class Menu_Inventory : MonoBehaviour {

	// Defining our constants
	public const int numItemSlots = 10;
	
	// Defining our public variables to be edited in the inspector
	public Image[] itemImages = new Image[numItemSlots];
	public Item[] items = new Item[numItemSlots];
	
	// References to objects in our scene that we need in our Start function
	public GameObject gameEventObject;
	private GameEvent_Master gameEventMaster;
	
	// Function Only
	void SetInitialReferences() 
	{
		gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
	}
	
	// UPDATE LOOP FUNCTIONS
	
	// Event Subscription
	private void OnEnable() 
	{
		SetInitialReferences();
		gameEventMaster.PlayerGainsCollectableEvent += AddItem;
		gameEventMaster.PlayerDeathEvent += RemoveItemsOnDeath;
	}
	
	// Event Unsubscription
	private void OnDisable() 
	{
		gameEventMaster.PlayerGainsCollectableEvent -= AddItem;
		gameEventMaster.PlayerDeathEvent -= RemoveItemsOnDeath;
	}
	
	// Adds An Item From The Scene Into Our Backpack
	public void AddItem (Item itemToAdd) 
	{
		// Loop through our backpack items.
		for (int i = 0; i < items.Length; i++) 
		{
			// If we've found an item index that is occupied by the same item (same sprite) and not yet at its max stack, 
			// then we want to increment the quantity by one and end the loop.
			if (items[i] != null && items[i].itemSprite == itemToAdd.itemSprite && items[i].itemQuanity != items[i].maxItemStack) 
			{
				items[i].itemQuanity += 1;
				break;
			}
			// Otherwise, we've found an item index that is NOT occupied, 
			// So that now means we want to add that item into our inventory and end that loop.
			else if (items[i] == null) 
			{
				items[i] = itemToAdd;
				itemImages[i].sprite = itemToAdd.itemSprite;
				break;
			}
		}
	}
	
	// Removes An Item Entirely From Our Backpack
	public void RemoveItem(Item itemToRemove) 
	{
		for (int i = 0; i < items.Length; i++) 
		{
			if (items[i] == itemToRemove) 
			{
				items[i] = null;
				itemImages[i].sprite = null;
				itemImages[i].enabled = false;
				break;
			}
		}
	}
	
	// Removes All Items From Our Inventory If We've Died
	public void RemoveItemsOnDeath() 
	{
		for (int i = 0; i < items.Length; i++) 
		{
			if (items[i] != null) 
			{
				items[i].itemQuanity = 1;
			}
			
			items[i] = null;
			itemImages[i].sprite = null;
		}
	}
}
