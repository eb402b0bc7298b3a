/*
 * Maps convention indexes, slot keys and raw keys to display names and help file names. Six PLists
 * load once when the class is first used: three ordered id lists, a slot-to-key map, a
 * key-to-help-file map and a per-language key-to-name table. The index methods take the value at a
 * position in an id list's enumeration order and, for the display variants, look it up in the name
 * table. A miss gives an empty string, except in the help lookup, which gives null.
 */
using System;
using System.Linq;
using System.IO;

namespace BridgeBaron.Types
{
    public static class Conventions
    {
        //Data
        static PList conventionids = new PList(Path.Combine(Helpers.FileHelper.SharedDataFilesPath, @"ConventionIDs.plist"));
        static PList conventiondgids = new PList(Path.Combine(Helpers.FileHelper.SharedDataFilesPath, @"ConventionDGIDs.plist"));
        static PList conventionmacids = new PList(Path.Combine(Helpers.FileHelper.SharedDataFilesPath, @"ConventionMacIDs.plist"));
        static PList conventionslotids = new PList(Path.Combine(Helpers.FileHelper.SharedDataFilesPath, @"ConventionSLOTID.plist"));
        static PList conventionsHelp = new PList(Path.Combine(Helpers.FileHelper.SharedDataFilesPath, @"ConventionToHelpFile.plist"));

        /// <summary>
        /// Only this name table depends on the language setting; the other five lists come from the
        /// shared data folder.
        /// </summary>
        static PList conventions = new PList(Path.Combine(Helpers.FileHelper.DataFilesPath, Properties.Settings.Default.Language, "Strings", Properties.Settings.Default.ConventionsNameFile));


        public static string ConventionForIndex(int index)
        {
            // The index must be non-negative: the Count check only catches values past the end,
            // and ElementAt throws ArgumentOutOfRangeException for negatives. Example: with 3 ids,
            // index 3 returns empty, and index 1 returns the name for the second id, or empty if
            // the name table lacks that id.
            if (index < conventionids.Count)
                if (conventions.ContainsKey(conventionids.ElementAt(index).Value))
                    return conventions[conventionids.ElementAt(index).Value];
            return "";
        }
        public static string ConventionMacForIndex(int index)
        {
            if (index < conventionmacids.Count)
                if (conventions.ContainsKey(conventionmacids.ElementAt(index).Value))
                    return conventions[conventionmacids.ElementAt(index).Value];
            return "";
        }
        public static string ConventionNameMacForIndex(int index)
        {
            if (index < conventionmacids.Count)
            {
                string name = conventionmacids.ElementAt(index).Value;
                // Prints the id and whether a help entry exists when the help file name is absent
                // or shorter than two characters; the raw id is returned either way, not its
                // display name.
                if (!(conventionsHelp.ContainsKey(name) && ((string)conventionsHelp[name]).Length >= 2))
                    Console.Out.WriteLine(String.Format("{0} : {1}", name, conventionsHelp.ContainsKey(name)));
                return conventionmacids.ElementAt(index).Value;
            }
            return "";
        }
        
        public static string ConventionDGForIndex(int index)
        {
            if (index < conventiondgids.Count)
                if (conventions.ContainsKey(conventiondgids.ElementAt(index).Value))
                    return conventions[conventiondgids.ElementAt(index).Value];
            return "";
        }
        public static string ConventionNameDGForIndex(int index)
        {
            if (index < conventiondgids.Count)
            {
                string name = conventiondgids.ElementAt(index).Value;
                // Same console check as the Mac variant, run against the DG id list.
                if (!(conventionsHelp.ContainsKey(name) && ((string)conventionsHelp[name]).Length >= 2))
                    Console.Out.WriteLine(String.Format("{0} : {1}", name, conventionsHelp.ContainsKey(name)));
                return conventiondgids.ElementAt(index).Value;
            }
            return "";
        }

        /// <summary>
        /// A slot key is first translated through the slot map; a value not in that map is tried
        /// directly as a name key. Example: if the slot map holds "A" -&gt; "B", input "A" returns
        /// the name stored for "B".
        /// </summary>
        public static string ConventionForString(string value)
        {
            string foo = value;

            if (conventionslotids.ContainsKey(value))
                foo = conventionslotids[value];

            if (conventions.ContainsKey(foo))
                return conventions[foo];
            else return "";
        }
        /// <summary>
        /// Returns the mapped key itself, not its display name, or empty when the slot is unknown.
        /// </summary>
        public static string ConventionNameForString(string value)
        {
            if (conventionslotids.ContainsKey(value))
                    return conventionslotids[value];
            return "";
        }

        public static string ConventionForKey(string CONV_STR)
        {
            if (conventions.ContainsKey(CONV_STR))
                    return conventions[CONV_STR];
            return "";
        }

        /// <summary>
        /// Contains the file name for the html file that describes the convention
        /// </summary>
        /// <param name="CONV_STR"></param>
        /// <returns>The file name or null if doesn't exist</returns>
        public static string ConventionHelpFor(string CONV_STR)
        {
            if (conventionsHelp.ContainsKey(CONV_STR))
                return conventionsHelp[CONV_STR];
            return null;
        }	
    }
}
