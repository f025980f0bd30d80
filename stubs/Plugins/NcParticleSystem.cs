// Stand-in for the effects plug-in's NcParticleSystem: a component the game only instantiates and reaches
// the particleEmitter through; nothing is emitted or drawn.
using UnityEngine;

public class NcParticleSystem : MonoBehaviour
{
}
