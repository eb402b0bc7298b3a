using System;
using BridgeBaron.Types;

namespace BridgeBaron.Controllers
{
    /// <summary>
    /// Identifies this computer to the activation service: a hash of the machine and user names.
    /// </summary>
    public static class ComputerID
    {
        public static string StringValue()
        {
            return UserCredentials.GetHashString(Environment.MachineName + "/" + Environment.UserName).Substring(0, 20);
        }
    }
}
