namespace AltaVel.Json
{
    /// <summary>
    /// Three values of a consultation sent as JSON (for the equivalents: the date as yyyy-MM-dd,
    /// the equivalents and the basic values).
    /// </summary>
    public class Forkiada<T1, T2, T3>
    {
        public Forkiada(T1 a, T2 b, T3 c)
        {
            Item1 = a;
            Item2 = b;
            Item3 = c;
        }

        public T1 Item1 { get; private set; }
        public T2 Item2 { get; private set; }
        public T3 Item3 { get; private set; }
    }
}
