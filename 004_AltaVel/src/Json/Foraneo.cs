using System;

namespace AltaVel.Json
{
    /// <summary>
    /// Wrapper of a consultation sent to the records service as JSON: the key name, the section
    /// and the section's data (for the equivalents: "consulta", "equivalentes", a Forkiada).
    /// </summary>
    public class Foraneo<T1, T2, T3> : Tuple<T1, T2, T3>
    {
        public Foraneo(T1 a, T2 b, T3 c)
            : base(a, b, c)
        {
        }
    }
}
