/*
 * Holds one challenge's display data and completion flag, and builds its data file path from the
 * bundle it was created from.
 */
namespace BridgeBaron.Models 
{
    public class Challenge
    {
        private ChallengeBundle bundle = null;
        public int index { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool complete { get; set; }
        public string DataFilePath 
        {
	        get 
            {
                // Only bundle fields are used, so every challenge from one bundle yields the same
                // path.
                return string.Format("{0}{1}", bundle.DataPath, bundle.DataFile);
            }
        }
        public Challenge(ChallengeBundle fromBundle, int index, string name, string description, bool complete)
        {
            this.bundle = fromBundle;
            // Stored one higher than passed, so a zero-based position 0 becomes 1.
            this.index = index + 1;
            this.Name = name;
            this.Description = description;
            this.complete = complete;
        }
        
    }
}
