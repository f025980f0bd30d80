/*
 * Sets the On flag of each of the four assigned button components to true once, in Start.
 */
using UnityEngine;

public class ActionButtonEnableClickOnStart : MonoBehaviour
{
    public ButtonAttackPress Attack;
    public ButtonJumpPress Jump;
    public ButtonTumblePress Tumble;
    public ButtonPauseClick Pause;
	
    protected void Start()
    {
		
        Attack.On = true;
        Jump.On = true;
        Tumble.On = true;
        Pause.On = true;
		
    }
}
