/*
 * Parses an end-of-play rule such as "g7=name" and chooses the next snapshot by trick count, seat
 * or call. An instance holds one rule. The static methods scan "name=snapshot" lists and fall back
 * to the last entry named "default".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BridgeBaron.BBML
{
    public class BBMLEndPlay
    {
        /// <summary>
        /// Inside this class these mean at least (Ascending), at most (Descending) and exactly
        /// (Same), as GetNextSnapShot tests them.
        /// </summary>
        public enum ComparisonResult
        {
            OrderedAscending,
            OrderedDescending,
            OrderedSame
        }

        public ComparisonResult ComparisonOpr;
        public int NumTricks;
        public string Snapshotname;

        /// <summary>
        /// Trimmed from both ends of snapshot names, so "g7=end;" yields "end".
        /// </summary>
        public static readonly char[] _punctuation = {',', ';', ':'};

        /// <summary>
        /// Example: " g7 = Deal2; " gives OrderedAscending, NumTricks 7 and Snapshotname "deal2".
        /// Only a lowercase 'g' or 'l' is recognised. An empty value, a missing '=' or a
        /// non-numeric count throws.
        /// </summary>
        public BBMLEndPlay(string value)
        {
            var map = value.Trim();
            if (map[0] == 'g')
            {
                ComparisonOpr = ComparisonResult.OrderedAscending; 
                map = map.Substring(1);
            }
            else if (map[0] == 'l')
            {
                ComparisonOpr = ComparisonResult.OrderedDescending;
                map = map.Substring(1);
            }
            else
            {
                ComparisonOpr = ComparisonResult.OrderedSame;
            }

            var words = map.Split(new char[] {'='}).ToList();
            NumTricks = Int32.Parse(words[0].Trim());
            Snapshotname = words[1].Trim().Trim(_punctuation).ToLower();
        }

        /// <summary>
        /// The argument is ignored and the parsed count is returned.
        /// </summary>
        public int ExctractNumberOfTricks(int value)
        {
            return NumTricks;
        }

        /// <summary>
        /// With "l5=x", a value of 4 or 5 returns "x" and 6 returns null.
        /// </summary>
        public string GetNextSnapShot(int value)
        {
            if (ComparisonOpr == ComparisonResult.OrderedAscending && value >= NumTricks)
                return Snapshotname;
            else if (ComparisonOpr == ComparisonResult.OrderedDescending && value <= NumTricks)
                return Snapshotname;
            else if (ComparisonOpr == ComparisonResult.OrderedSame && value == NumTricks)
                return Snapshotname;

            return null;
        }

        /// <summary>
        /// Values 0 to 3 match north, east, south and west, ignoring case, and the first match
        /// returns at once. Any other value can only reach the default. Names are not trimmed, so "
        /// north" never matches.
        /// </summary>
        public static string GetNextSnapShotforDecalrer(List<string> map, int value)
        {
            string defValue = null;

            foreach (var mapping in map)
            {
                var eachMap = mapping.Split(new char[] { '=' }).ToList();
                var snapshotname = eachMap[1].Trim().Trim(_punctuation).ToLower();
                var name = eachMap[0];

                if (string.Compare(name, "default", StringComparison.CurrentCultureIgnoreCase) == 0)
                    defValue = snapshotname;

                switch(value)
                {
                    case 0:
                    if (string.Compare(name, "north", StringComparison.CurrentCultureIgnoreCase) == 0)
                        return snapshotname;
                    break;
                    case 1:
                    if (string.Compare(name, "east", StringComparison.CurrentCultureIgnoreCase) == 0)
                        return snapshotname;
                    break;
                    case 2:
                    if (string.Compare(name, "south", StringComparison.CurrentCultureIgnoreCase) == 0)
                        return snapshotname;
                    break;
                    case 3:
                    if (string.Compare(name, "west", StringComparison.CurrentCultureIgnoreCase) == 0)
                        return snapshotname;
                    break;
                }
            }

            return defValue;
        }

        /// <summary>
        /// Returns the lowercased right side of the first entry whose call's intValue equals value.
        /// The entry name "d" is looked up as "x".
        /// </summary>
        public static string GetNextSnapShotforCall(List<string> map, int value)
        {
            string defValue = null;

            foreach (var mapping in map)
            {
                var eachMap = mapping.ToLower().Split(new char[] { '=' }).ToList();
                var name = eachMap[0].ToLower();

                if (string.Compare(name, "d", StringComparison.CurrentCultureIgnoreCase) == 0)
                    name = "x";

                var call = BridgeBaron.Models.Calls.Instance.GetCallByName(name.Trim().Trim(_punctuation));
            
                if (call != null && call.intValue == value)
                    return eachMap[1].Trim().Trim(_punctuation);

                if (string.Compare(name.Trim().Trim(_punctuation), "default", StringComparison.CurrentCultureIgnoreCase) == 0)
                    defValue = eachMap[1].Trim(_punctuation).Trim().ToLower();
            }

            return defValue;
        }
    }
}
