/*
 * Spawns the stick's particle effects: a scaled-down trail parented to this object, and a hit
 * effect chosen by whether the target is organic. At start, On is cleared when the current chapter
 * exceeds MaxChapter.
 */
using UnityEngine;

public class StickHit : MonoBehaviour
{
	public NcParticleSystem	Nonorganic;
	public NcParticleSystem	Organic;
	public NcParticleSystem	Trail;

	public bool Freeze;
	public int MaxChapter=5;

	[HideInInspector]
	public bool On=true;

	private NcParticleSystem TrailInst;

	// Use this for initialization
	void Start ()
	{
		if (LevelHelper.GetChapter() > MaxChapter)
		{
			On = false;
		}
	}

	public void SpawnTrail()
	{
		GameObject go = (GameObject)Instantiate(Trail.gameObject);
		go.transform.parent = gameObject.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
		// Only the latest trail is kept, so StopTrail turns off emission on that one alone.
		TrailInst = go.GetComponent<NcParticleSystem>();
	}

	public void StopTrail()
	{
		if (TrailInst)
		{
			TrailInst.particleEmitter.emit=false;
		}
	}

	public void SpawnHit(bool organic, Transform transf)
	{
		GameObject go = (GameObject)Instantiate(organic ? Organic.gameObject: Nonorganic.gameObject);
		// The hit effect is parented to the struck transform and starts at its position, so it
		// follows it.
		go.transform.parent = transf;
		go.transform.position = transf.position;
	}
}
