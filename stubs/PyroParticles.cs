// Stand-in for the PyroParticles effects (DigitalRuby.PyroParticles, not its code): the two scripts
// that the game's collision delegates name.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public class FireProjectileScript : MonoBehaviour { }

    public class MeteorSwarmScript : MonoBehaviour { }
}
