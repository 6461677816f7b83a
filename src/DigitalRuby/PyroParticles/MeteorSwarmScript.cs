/*
 * Delegate type for meteor swarm callbacks, receiving the swarm script and one meteor GameObject.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);
}
