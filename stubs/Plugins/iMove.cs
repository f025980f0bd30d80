// Stand-in for the path-mover plug-in's iMove: a component the game stops and enables or disables;
// no path is followed.
using UnityEngine;

public class iMove : MonoBehaviour
{
	/// <summary>Test hook: true once Stop has been called.</summary>
	public bool Stopped { get; private set; }

	public void Stop()
	{
		Stopped = true;
	}
}
