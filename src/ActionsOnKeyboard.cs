/*
 * Maps the Z, X and C keys to jump, attack and tumble by calling each button's own OnPress with
 * true on key down and false on key up. The script disables itself outside the Windows editor.
 */
using UnityEngine;

public class ActionsOnKeyboard : MonoBehaviour
{
	public ButtonJumpPress ButJump;
	public ButtonAttackPress ButAttack;
	public ButtonTumblePress ButTumble;

	void Awake()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			enabled = false;
		}
	}

	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Z))
		{
			ButJump.OnPress(true);	
		}
		if (Input.GetKeyUp(KeyCode.Z))
		{
			ButJump.OnPress(false);
		}
		
		// Attack and tumble keys are ignored while their button objects are inactive, as when the
		// matching item is not owned.
		if (ButAttack.gameObject.active)
		{
			if (Input.GetKeyDown(KeyCode.X))
			{
				ButAttack.OnPress(true);
			}
			if (Input.GetKeyUp(KeyCode.X))
			{
				ButAttack.OnPress(false);
			}
		}

		if (ButTumble.gameObject.active)
		{
			if (Input.GetKeyDown(KeyCode.C))
			{
				ButTumble.OnPress(true);
			}
			if (Input.GetKeyUp(KeyCode.C))
			{
				ButTumble.OnPress(false);
			}
		}
	}
}
