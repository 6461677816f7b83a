/*
 * Delegate type for fire projectile collision callbacks, receiving the script and a Vector3
 * position.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);
}
