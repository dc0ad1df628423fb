using System.Collections.Generic;

namespace Fenratix.Data
{
    /// <summary>
    /// A set of conditions that must all hold.
    /// </summary>
    public class Query
    {
        public Query()
        {
            Criteria = new List<Criteria>();
        }

        public IList<Criteria> Criteria { get; private set; }
    }
}
