/*
 * A serializable pair of float bounds, editable in the inspector; nothing here requires Minimum to
 * be at most Maximum.
 */
using System;

namespace DigitalRuby.PyroParticles
{
    [Serializable]
    public struct RangeOfFloats
    {
        public float Minimum;
        public float Maximum;
    }
}
