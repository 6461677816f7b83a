/*
 * Contract for objects that react to a GameObject together with its physics Collision data.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public interface ICollisionHandler
    {
        void HandleCollision(GameObject obj, Collision c);
    }
}
