/*
 * Holds references to the death-sink particle system and the run NcParticleSystem; the component
 * has no behaviour.
 */
using UnityEngine;

public class PlayerParticlesRefs : MonoBehaviour {

  public ParticleSystem DeathSink;
  public NcParticleSystem Run;
}
