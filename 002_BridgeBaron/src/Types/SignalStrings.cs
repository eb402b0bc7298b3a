/*
 * Supplies localized UI text from per-language string files and reformats score and bid text for
 * display. SignalStrings and BBStrings each load one PList in their static constructors and copy
 * its entries into AllStrings, which every lookup reads. BBStrings also pulls values out of score
 * dictionaries, undoing percent-encoding and turning suit symbols into colored HTML. It also swaps
 * fixed English phrases for their localized forms through GetString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridgeBaron.Helpers;
using System.IO;

namespace BridgeBaron.Types 
{
    public static class SignalStrings
    {
        static readonly PList CommonStrings;
        static readonly PList AllStrings;

        static SignalStrings()
        {
            CommonStrings = new PList(Path.Combine(FileHelper.DataFilesPath, Properties.Settings.Default.Language, "Strings", Properties.Settings.Default.SignalStrings));
            AllStrings = null;

            if (AllStrings != null)
                return;
            AllStrings = new PList();
            foreach (var kvp in CommonStrings)
            {
                AllStrings.Add(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Unknown keys give an empty string here, unlike BBStrings.GetString, which falls back to
        /// the key itself.
        /// </summary>
        public static string GetString(string key)
        {
            object s;
            if (!AllStrings.TryGetValue(key, out s))
                return string.Empty;
            return (string)s;
        }

    }
    /// <summary>
    /// General UI strings; a lookup miss returns the key itself, so an untranslated key still shows
    /// as text.
    /// </summary>
    public static class BBStrings
    {
        static readonly PList CommonStrings;
        static readonly PList AllStrings;

        static BBStrings()
        {
            CommonStrings = new PList(Path.Combine(FileHelper.DataFilesPath, Properties.Settings.Default.Language, "Strings", Properties.Settings.Default.CommonStringsFile));
            AllStrings = null;

            if (AllStrings != null)
                return;
            AllStrings = new PList();
            foreach (var kvp in CommonStrings)
            {
                AllStrings.Add(kvp.Key, kvp.Value);
            }
        }

        public static string GetString(string key)
        {
            object s;
            if (!AllStrings.TryGetValue(key, out s))
                return key;
            return (string)s;
        }

        /// <summary>
        /// Same lookup under another name; a missing id comes back unchanged.
        /// </summary>
        public static string ForId(string key)
        {
            return GetString(key);
        }

        public static string GetStringValue(Dictionary<string, string> score, string key)
        {
            if (score.ContainsKey(key))
                return score[key];
            return "";
        }

        /// <summary>
        /// Percent-decoding runs only when the text holds a percent sign, and suit symbols are
        /// converted to HTML in both branches. Example: stored "1%20NT" becomes "1 NT"; a missing
        /// key returns empty with no conversion.
        /// </summary>
        public static string GetStringURLDecodedValue(Dictionary<string, string> score, string key)
        {
            if (!score.ContainsKey(key))
                return "";

            var retvalue = GetStringValue(score, key);
            if (retvalue.Contains("%"))
            {
                return SuitToHTML(Uri.UnescapeDataString(retvalue));
            }
            else
                return SuitToHTML(retvalue);
        }

        /// <summary>
        /// Treats the argument itself as the text, not as a dictionary key; a null argument throws
        /// NullReferenceException at Contains.
        /// </summary>
        public static string GetStringURLDecodedValue(string key)
        {
            if (key.Contains("%"))
            {
                return SuitToHTML(Uri.UnescapeDataString(key));
            }
            else
                return SuitToHTML(key);
        }

        /// <summary>
        /// key wins whenever it is present; key2 is tried only when key is absent, and empty comes
        /// back when neither exists.
        /// </summary>
        public static string GetStringURLDecodedValue(Dictionary<string, string> score, string key, string key2)
        {
            string retvalue = "";

            if (!score.ContainsKey(key))
            {
                if (!score.ContainsKey(key2))
                    return "";
                retvalue = GetStringValue(score, key2);
                if (retvalue.Contains("%"))
                {
                    return SuitToHTML(Uri.UnescapeDataString(retvalue));
                }
                else
                    return SuitToHTML(retvalue);


            }
            retvalue = GetStringValue(score, key);
            if (retvalue.Contains("%"))
            {
                return SuitToHTML(Uri.UnescapeDataString(retvalue));
            }
            else
                return SuitToHTML(retvalue);

        }

        /// <summary>
        /// Unlike the decoders, this applies no suit conversion; Uri.EscapeDataString
        /// percent-encodes everything outside the unreserved characters, so a space becomes %20.
        /// </summary>
        public static string GetStringURLEncodedValue(Dictionary<string, string> score, string key)
        {
            if (!score.ContainsKey(key))
                return "";

            var retvalue = GetStringValue(score, key);
            return Uri.EscapeDataString(retvalue);
        }


        public static string SuitToHTML(string value)
        {
            // Each of the four suit symbols becomes an HTML entity inside a font tag, black for
            // clubs and spades, red for diamonds and hearts. A null value throws
            // NullReferenceException.
            return value.Replace("♣", "<font color='Black' >&clubs;</font>").Replace("♦", "<font color='#E42217'>&diams;</font>").Replace("♥", "<font color='#E42217' >&hearts;</font>").Replace("♠", "<font color='Black' >&spades;</font>");
        }

        public static string NoSymbolFace(string value)
        {
            // Removes only the exact text face='Symbol', leaving the tag's other attributes in
            // place.
            return value.Replace("face='Symbol'", "");
        }

        public static string LocalizeRubberScore(string value)
        {
            // Plural phrases are replaced before singular ones; in the other order "Overtricks"
            // would become the localized "Overtrick" followed by a stray "s". Missing keys return
            // the key, so an untranslated phrase turns into its key name: "Slam bonus" becomes
            // "SlamBonus".
            var retvalue = value.Replace("Overtricks", GetString("Overtricks"));
            retvalue = retvalue.Replace("Overtrick", GetString("Overtrick"));
            retvalue = retvalue.Replace("Undertricks", GetString("Undertricks"));
            retvalue = retvalue.Replace("Undertrick", GetString("Undertrick"));
            retvalue = retvalue.Replace("Slam bonus", GetString("SlamBonus"));
            retvalue = retvalue.Replace("Doubled bonus", GetString("DoubledBonus"));
            retvalue = retvalue.Replace("Honors", GetString("Honors"));
            retvalue = retvalue.Replace("Rubber bonus", GetString("RubberBonus"));
            return retvalue;
        }

        public static string LocalizeMeaning(string value)
        {
            // Longer phrases come before the shorter ones they contain, such as "HC Points in"
            // before "HC Points" and "No Ace in" before "Ace in", so the longer form is not
            // half-replaced. Replace is exact and case-sensitive, so the double-spaced stopper
            // phrases match only text that has those double spaces.
            var retvalue = value.Replace("HC Points in", GetString("HCPointsIn"));
            retvalue = retvalue.Replace("HC Points", GetString("HCPoints"));
            retvalue = retvalue.Replace("Total Points", GetString("TotalPoints"));
            retvalue = retvalue.Replace("Playing Tricks", GetString("PlayingTricks"));
            retvalue = retvalue.Replace("Honors in", GetString("HonorsIn"));
            retvalue = retvalue.Replace("No 1st Rnd Ctrl in", GetString("No1stRndCtrlIn"));
            retvalue = retvalue.Replace("1st Rnd Ctrl in", GetString("1stRndCtrlIn"));
            retvalue = retvalue.Replace("No 2nd Rnd Ctrl in", GetString("No2ndRndCtrlIn"));
            retvalue = retvalue.Replace("2nd Rnd Ctrl in", GetString("2ndRndCtrlIn"));
            retvalue = retvalue.Replace("No  Stopper in", GetString("NoStopperIn"));
            retvalue = retvalue.Replace("Half  Stopper in", GetString("HalfStopperIn"));
            retvalue = retvalue.Replace("Full  Stopper in", GetString("FullStopperIn"));
            retvalue = retvalue.Replace("Double  Stopper in", GetString("DoubleStopperIn"));
            retvalue = retvalue.Replace("No Ace in", GetString("NoAceIn"));
            retvalue = retvalue.Replace("Ace in", GetString("Acein"));
            retvalue = retvalue.Replace("No King in", GetString("NoKingIn"));
            retvalue = retvalue.Replace("King in", GetString("KingIn"));
            retvalue = retvalue.Replace("Do not lead in", GetString("DoNotLeadIn"));
            retvalue = retvalue.Replace("Wants a lead in", GetString("WantsALeadIn"));
            retvalue = retvalue.Replace("Best known fit:", GetString("BestKnownFit"));
            retvalue = retvalue.Replace("Aces", GetString("Aces"));
            retvalue = retvalue.Replace("Kings", GetString("Kings"));
            retvalue = retvalue.Replace("Keycards", GetString("Keycards"));
            retvalue = retvalue.Replace("No 2 of the top 3 trumps", GetString("No2Top3Trumps"));
            retvalue = retvalue.Replace("2 of the top 3 trumps", GetString("2Top3Trumps"));
            retvalue = retvalue.Replace("No 1 of the top 2 trumps", GetString("No1Top2Trumps"));
            retvalue = retvalue.Replace("1 of the top 2 trumps", GetString("1Top2Trumps"));
            retvalue = retvalue.Replace("No Trump queen", GetString("NoTrumpQueen"));
            retvalue = retvalue.Replace("Trump queen", GetString("TrumpQueen"));
            retvalue = retvalue.Replace("Shows an unbalanced hand", GetString("ShowsUnbalancedHand"));
            retvalue = retvalue.Replace("Shows a balanced hand", GetString("ShowsBalancedHand"));

            return retvalue;
        }
    }
}
