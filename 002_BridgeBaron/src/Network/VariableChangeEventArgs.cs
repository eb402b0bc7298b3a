using System.Collections.Generic;

namespace BridgeBaron.Network
{
    /// <summary>
    /// The user or buddy whose variables changed, and the names of the changed variables.
    /// </summary>
    public class VariableChangeEventArgs
    {
        public object Target { get; private set; }
        public List<string> ChangeList { get; private set; }

        public VariableChangeEventArgs(object target, List<string> changeList)
        {
            Target = target;
            ChangeList = changeList;
        }
    }
}
