using System.Collections.Generic;
using System.Linq;
using BridgeBaron.Types;

namespace BridgeBaron.Helpers
{
    /// <summary>
    /// Reads the convention card layout: each dict in the file's root dict is one group of
    /// variables, kept in file order.
    /// </summary>
    public class ConventionCardsPListReader
    {
        public List<PList> PLists { get; private set; }

        public ConventionCardsPListReader()
        {
            PLists = new List<PList>();
        }

        public void Load(string fileName)
        {
            PLists = new PList(fileName).Values.OfType<PList>().ToList();
        }
    }
}
