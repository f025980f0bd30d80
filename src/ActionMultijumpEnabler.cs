/*
 * In Awake, if any shoes item is owned, messages the sibling PlayerJumping component to enable
 * multijump.
 */
using UnityEngine;


public class ActionMultijumpEnabler : MonoBehaviour
{
	
	protected void Awake()
	{

        if (ItemManager.IsAnyItemOwned(ItemManager.Categories.SHOES))
        {
        Component jumping = GetComponent("PlayerJumping");
            jumping.SendMessage("enable_multijump");
        }
		
	}
}
