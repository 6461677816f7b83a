/*
 * A serializable pair of integer bounds, editable in the inspector; nothing here requires Minimum
 * to be at most Maximum.
 */
using System;

namespace DigitalRuby.PyroParticles
{
    [Serializable]
    public struct RangeOfIntegers
    {
        public int Minimum;
        public int Maximum;
    }
}
