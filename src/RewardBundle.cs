/*
 * Holds the prefix that MicroInit reads from the "_Analytics" object to build product ids.
 */
using UnityEngine;

public class RewardBundle : MonoBehaviour
{
	public string Bundle=string.Empty;
}
