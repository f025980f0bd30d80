/*
 * Keeps the scene object named MainCamera at this object's position plus extra_position, placed
 * once in Start and then every physics step while move_with_player is on.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour {

	// Use this for initialization
	void Awake () {

        cam = GameObject.Find("MainCamera").GetComponent<Camera>();
        camera_pointer = cam.transform;

        

    }

    void Start() {
        float ratio = (float)Screen.width / Screen.height;

        // Scales the horizontal offset by aspect ratio against 1.66; at 16:9 (about 1.78) it grows
        // by about 7 percent.
        extra_position.x *= ratio / 1.66f;
        FixedUpdate();
    }
	
	void FixedUpdate () {

        if (move_with_player && camera_pointer != null)
        {
            camera_pointer.position = transform.position + extra_position;
        }

	}

    public Transform camera_pointer;
    public Vector3 extra_position;
    public bool move_with_player = true;
    private Camera cam;
}
