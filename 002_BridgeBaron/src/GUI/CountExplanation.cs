// ReSharper disable once CheckNamespace

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Holds a title and four count descriptions (short, long, LaM and ForumD) as settable strings;
    /// nothing here checks them, so any of them may be null or empty.
    /// </summary>
    public class CountExplanation
    {
        public string Title { get; set; }

        public string ShortCountDescription { get; set; }

        public string LongCountDescription { get; set; }

        public string LaMCountDescription { get; set; }

        public string ForumDCountDescription { get; set; }

        /// <summary>
        /// Stores each argument in the property at the same position, with no checks, so callers
        /// must pass the descriptions in this order.
        /// </summary>
        public CountExplanation(string title, string shortCountDecription, string longCountDescription, string laMCountDescription, string forumDCountDescription)
        {
            Title = title;
            ShortCountDescription = shortCountDecription;
            LongCountDescription = longCountDescription;
            LaMCountDescription = laMCountDescription;
            ForumDCountDescription = forumDCountDescription;
        }
    }
}
