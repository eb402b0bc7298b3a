namespace BridgeBaron.Models
{
    /// <summary>
    /// An XML <see cref="BridgeBaron.Models.BBMLUser"/> object.
    /// </summary>
    public class BBMLUser
    {
        /// <summary>
        /// The user identifier.
        /// </summary>
        public int UID;
        /// <summary>
        /// If it is buddy.
        /// </summary>
        public bool Buddy;
        /// <summary>
        /// These fields have no initializers, so the ints start at 0, Buddy at false and Name at
        /// null.
        /// </summary>
        public int Il;
        public int Iw;
        /// <summary>
        /// The name.
        /// </summary>
        public string Name;
        public int Rl;
        public int Rw;
    }
}
