/*
 * Hides all in-game item objects, then shows the two objects of the item selected in each
 * category, and shows the hair only when no cap is selected.
 */
using UnityEngine;

/// <summary>
/// Disable objects of unowned or not selected items 
/// </summary>
public class ItemIngame : MonoBehaviour
{
	/// <summary>
	/// Items per category; each item owns two consecutive slots, j*2 and j*2+1.
	/// </summary>
	private int[] NoOfItems = {5,5,5,0};
	private GameObject[,] ItemOwnedObjects = new GameObject[4,15];
	private GameObject Hair;
	
	private void Awake()
	{
		Hair = GameObject.Find("hair_01");
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < NoOfItems[i]; j++)
			{
				ItemOwnedObjects[i,j*2] = GameObject.Find(ItemManager.ItemOwnedNames[i,j*2]);
				if (ItemOwnedObjects[i,j*2] != null)
				{
					ItemOwnedObjects[i,j*2].SetActiveRecursively(false);
				}
				
				ItemOwnedObjects[i,j*2+1] = GameObject.Find(ItemManager.ItemOwnedNames[i,j*2+1]);
				if (ItemOwnedObjects[i,j*2+1] != null)
				{
					ItemOwnedObjects[i,j*2+1].SetActiveRecursively(false);
				}
			}
		}
		UpdateOwnedItems();
	}
	
	private void UpdateOwnedItems()
	{
		// Hair is hidden first and shown again only when no cap is selected.
		Hair.SetActiveRecursively(false);
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < NoOfItems[i]*2; j++)
			{
				if (ItemOwnedObjects[i,j] != null)
				{
					ItemOwnedObjects[i,j].SetActiveRecursively(false);
				}
			}
			// Item 2 of a category maps to slots 4 and 5. Slots never found stay null and are
			// skipped, including all of the fourth category, which has zero items.
			int selected = (int)ItemManager.GetItemSelected((ItemManager.Categories)i);
			if (selected != (int)ItemManager.Items.NONE)
			{
				if (ItemOwnedObjects[i,selected*2] != null)
				{
					ItemOwnedObjects[i,selected*2].SetActiveRecursively(true);
				}
				if (ItemOwnedObjects[i,selected*2+1] != null)
				{
					ItemOwnedObjects[i,selected*2+1].SetActiveRecursively(true);
				}
			}
			else
			{
				if (i == (int)ItemManager.Categories.CAPS)
				{
					Hair.SetActiveRecursively(true);
				}
			}
		}
	}
}
