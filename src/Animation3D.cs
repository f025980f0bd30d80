/*
 * Maps named entries to clips on the Animation component of character_pointer. Each entry's blend
 * flag decides whether its clip crossfades in or cuts off every other clip. Every play method
 * resolves the name to an index with return_ani_ID, stores it in current_animation, then starts
 * the clip. Update polls that clip each frame and, once it stops, plays the entry named in
 * play_after, so entries can chain. Start falls back to this object's own transform and plays
 * start_animation if one is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class Animation3D : MonoBehaviour {

    
    /// <summary>
    /// One table row: a lookup name, the clip name on the Animation component, the follow-up entry
    /// name and the blend flag.
    /// </summary>
    public class D3ani
    {		

        public string name = "Ani Name";
        public string clipname = null;
        /// <summary>
        /// Holds an entry name, not a clip name; empty means nothing follows.
        /// </summary>
        public string play_after = string.Empty;
        public bool blend_animation = true;

        public D3ani(string _name,string _clip,string after,bool blend)
        {
            name = _name;
            clipname = _clip;
            play_after = after;
            blend_animation = blend;
        }
		

    }
    
    public string start_animation = string.Empty;
    /// <summary>
    /// Lookups match the first column and playback uses the second, so "Dead" plays clip "death".
    /// </summary>
    public List<D3ani> animations = new List<D3ani>(new D3ani[] {
        new D3ani("Run","run",string.Empty,true),
        new D3ani("Jump","jump",string.Empty,true),
        new D3ani("Fall","fall",string.Empty,true),
        new D3ani("Multijump","Multijump",string.Empty,true),
        new D3ani("Dead","death",string.Empty,true),
        new D3ani("Crouching","crouching",string.Empty,true),
        new D3ani("PutSheep","put_sheep",string.Empty,true),
        new D3ani("Sink","sink",string.Empty,true),

    });
    public Transform character_pointer;
    private float current_frame = 0;
    /// <summary>
    /// Index of the last started entry, -1 until something plays; Update reads it to notice the
    /// clip ending.
    /// </summary>
    public int current_animation = -1;

  
    /// <summary>
    /// Returns the first exact, case-sensitive match, so with duplicate names the earlier entry
    /// wins; returns -1 if none match.
    /// </summary>
    public int return_ani_ID(string name)
    {
        for (int i = 0; i < animations.Count; i++)
        {
            if (animations[i].name == name)
            {
                return i;
            }
        }
        return -1;
    }
    
   
    
    
    /// <summary>
    /// An unknown name logs an error and returns before current_animation is touched.
    /// </summary>
    public void play_animation(string name) {

        int ani = return_ani_ID(name);
        if (ani == -1)
        {
            Debug.LogError("Can't find animation with name " + name);
            return;
        }
        current_frame = 0;
        current_animation = ani;
        if (animations[ani].blend_animation)
        {

            character_pointer.GetComponent<Animation>().CrossFade(animations[ani].clipname);
        }
        else
        {
            character_pointer.GetComponent<Animation>().Play(animations[ani].clipname, PlayMode.StopAll);
        }

    }



    /// <summary>
    /// Blended entries fade over 0.3 seconds and stop only clips on the same layer; unblended ones
    /// still stop all.
    /// </summary>
    public void play_animation_same_layer(string name)
    {

        int ani = return_ani_ID(name);
        if (ani == -1)
        {
            Debug.LogError("Can't find animation with name " + name);
            return;
        }
        current_frame = 0;
        current_animation = ani;
        if (animations[ani].blend_animation)
        {

            character_pointer.GetComponent<Animation>().CrossFade(animations[ani].clipname, 0.3f, PlayMode.StopSameLayer);
        }
        else
        {
            character_pointer.GetComponent<Animation>().Play(animations[ani].clipname, PlayMode.StopAll);
        }

    }


    /// <summary>
    /// Ignores blend_animation and always cuts to the clip with StopAll.
    /// </summary>
    public void play_animation_forced(string name)
    {

        int ani = return_ani_ID(name);
        if (ani == -1)
        {
            Debug.LogError("Can't find animation with name " + name);
            return;
        }
        current_frame = 0;
        current_animation = ani;
        character_pointer.GetComponent<Animation>().Play(animations[ani].clipname, PlayMode.StopAll);
       

    }



    void Start () {

        if (!character_pointer) {

            if (transform)
            {
                character_pointer = transform;

            }
            else
            {

                Debug.LogError("No renderer found. Please fill the 'character_pointer' variable");
            }

        
        }

        if (start_animation.Length > 0) {

            play_animation(start_animation);
            
        }
	}

    /// <summary>
    /// A looping clip keeps IsPlaying true, so it never hands over; a stopped entry with no
    /// follow-up is rechecked every frame without effect.
    /// </summary>
    void Update() {
        if (current_animation != -1) { 
        
            if (!character_pointer.GetComponent<Animation>().IsPlaying(animations[current_animation].clipname)) {

                if (animations[current_animation].play_after.Length > 0) {

                    play_animation(animations[current_animation].play_after);
                    
                }
            
            }

        }


    }

}
