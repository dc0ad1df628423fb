using System;

namespace AltaVel.Json
{
    /// <summary>
    /// Three values of a consultation sent as JSON (for the equivalents: the date as yyyy-MM-dd,
    /// the equivalents and the basic values).
    /// </summary>
    public class Forkiada<T1, T2, T3> : Tuple<T1, T2, T3>
    {
        public Forkiada(T1 a, T2 b, T3 c)
            : base(a, b, c)
        {
        }
    }
}
