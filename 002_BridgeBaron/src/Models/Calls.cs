/*
 * Builds and serves one shared table of all 40 calls, looked up by packed value or by image name,
 * along with three hint sound files. The Instance getter fills the array, both dictionaries and
 * the hint sounds under a lock on first use, then publishes the singleton. The lookup methods are
 * instance members, so callers reach them through Instance once the tables exist. The class also
 * acts as a one-way WPF value converter that turns an image name, passed as the binding parameter,
 * into a localized or shared image path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace BridgeBaron.Models
{
    public class Calls : BaseModel, IValueConverter
    {
        /// <summary>
        /// Call values as the engine reports a contract and its doubling: a passed-out contract
        /// is a pass, and an undoubled one (or no contract) is the invalid call 133.
        /// </summary>
        public enum EnumCalls { EnumPass = Call.PASS, EnumNoCall = Call.INVALID_BID }

        /// <summary>
        /// volatile gives the final assignment in Instance release ordering, so a thread that sees
        /// a non-null instance also sees the filled tables.
        /// </summary>
        private static volatile Calls instance;
        private static object syncRoot = new Object();
        
        /// <summary>
        /// Filled in no suit order (clubs, spades, notrump, diamonds, hearts); lookups go through
        /// the two dictionaries, so the array position carries no meaning.
        /// </summary>
        static Call[] allCalls = new Call[40];
        static Dictionary<int,Call> allCallsByValue = new Dictionary<int,Call>();
        static Dictionary<String, Call> allCallsByName = new Dictionary<string ,Call>();

        static String[] hintVoice = new String[3];

        static Call AnyCall = new Call(-1, "Any", CardDeck.blackBrush, "", "", "any", true);

        public static Calls Instance {
            get {
                if (instance == null) {
                    lock (syncRoot) {
                        // Second check inside the lock: a thread that waited while another built
                        // the tables returns at once, because running the Add calls again would
                        // throw on duplicate keys.
                        if (instance != null) return instance;
                        // Passes and doubles get raw titles here; the Call constructor turns Pass,
                        // Dbl and Rdbl into localized Pass, X and XX, and only pass and the
                        // notrump bids request localized images.
                        allCalls[0] = new Call(0, "Pass", CardDeck.blackBrush, "", "", "pass",true);
                        allCalls[1] = new Call(1, "Dbl", CardDeck.blackBrush, "", "", "dbl",false);
                        allCalls[2] = new Call(2, "Rdbl", CardDeck.blackBrush, "", "", "rdbl",false);
                        allCalls[3] = new Call(133, "Invalid", CardDeck.blackBrush, "", "", "",false);
                        allCalls[4] = new Call(266, "", CardDeck.blackBrush, "", "", "qqq",false);
                        allCalls[5] = new Call(16, "1♣", CardDeck.blackBrush, "♣", "1", "1c",false);
                        allCalls[6] = new Call(32, "2♣", CardDeck.blackBrush, "♣", "2", "2c",false);
                        allCalls[7] = new Call(48, "3♣", CardDeck.blackBrush, "♣", "3", "3c",false);
                        allCalls[8] = new Call(64, "4♣", CardDeck.blackBrush, "♣", "4", "4c",false);
                        allCalls[9] = new Call(80, "5♣", CardDeck.blackBrush, "♣", "5", "5c",false);
                        allCalls[10] = new Call(96, "6♣", CardDeck.blackBrush, "♣", "6", "6c", false);
                        allCalls[11] = new Call(112, "7♣", CardDeck.blackBrush, "♣", "7", "7c", false);
                        allCalls[12] = new Call(19, "1♠", CardDeck.blackBrush, "♠", "1", "1s", false);
                        allCalls[13] = new Call(35, "2♠", CardDeck.blackBrush, "♠", "2", "2s", false);
                        allCalls[14] = new Call(51, "3♠", CardDeck.blackBrush, "♠", "3", "3s", false);
                        allCalls[15] = new Call(67, "4♠", CardDeck.blackBrush, "♠", "4", "4s", false);
                        allCalls[16] = new Call(83, "5♠", CardDeck.blackBrush, "♠", "5", "5s", false);
                        allCalls[17] = new Call(99, "6♠", CardDeck.blackBrush, "♠", "6", "6s", false);
                        allCalls[18] = new Call(115, "7♠", CardDeck.blackBrush, "♠", "7", "7s", false);
                        allCalls[19] = new Call(20, "1 NT", CardDeck.blackBrush, "NT", "1", "1nt", true);
                        allCalls[20] = new Call(36, "2 NT", CardDeck.blackBrush, "NT", "2", "2nt", true);
                        allCalls[21] = new Call(52, "3 NT", CardDeck.blackBrush, "NT", "3", "3nt", true);
                        allCalls[22] = new Call(68, "4 NT", CardDeck.blackBrush, "NT", "4", "4nt", true);
                        allCalls[23] = new Call(84, "5 NT", CardDeck.blackBrush, "NT", "5", "5nt", true);
                        allCalls[24] = new Call(100, "6 NT", CardDeck.blackBrush, "NT", "6", "6nt", true);
                        allCalls[25] = new Call(116, "7 NT", CardDeck.blackBrush, "NT", "7", "7nt", true);
                        allCalls[26] = new Call(17, "1♦", CardDeck.redBrush, "♦", "1", "1d", false);
                        allCalls[27] = new Call(33, "2♦", CardDeck.redBrush, "♦", "2", "2d", false);
                        allCalls[28] = new Call(49, "3♦", CardDeck.redBrush, "♦", "3", "3d", false);
                        allCalls[29] = new Call(65, "4♦", CardDeck.redBrush, "♦", "4", "4d", false);
                        allCalls[30] = new Call(81, "5♦", CardDeck.redBrush, "♦", "5", "5d", false);
                        allCalls[31] = new Call(97, "6♦", CardDeck.redBrush, "♦", "6", "6d", false);
                        allCalls[32] = new Call(113, "7♦", CardDeck.redBrush, "♦", "7", "7d", false);
                        allCalls[33] = new Call(18, "1♥", CardDeck.redBrush, "♥", "1", "1h", false);
                        allCalls[34] = new Call(34, "2♥", CardDeck.redBrush, "♥", "2", "2h", false);
                        allCalls[35] = new Call(50, "3♥", CardDeck.redBrush, "♥", "3", "3h", false);
                        allCalls[36] = new Call(66, "4♥", CardDeck.redBrush, "♥", "4", "4h", false);
                        allCalls[37] = new Call(82, "5♥", CardDeck.redBrush, "♥", "5", "5h", false);
                        allCalls[38] = new Call(98, "6♥", CardDeck.redBrush, "♥", "6", "6h", false);
                        allCalls[39] = new Call(114, "7♥", CardDeck.redBrush, "♥", "7", "7h", false);

                        // Every call needs a distinct value and a distinct image name, since
                        // Dictionary.Add throws on a repeated key.
                        for (int i = 0; i < allCalls.Count(); i++)
                        {
                            allCallsByValue.Add(allCalls[i].intValue,allCalls[i]);
                            allCallsByName.Add(allCalls[i].name,allCalls[i]);
                            
                        }

                        // If the hint sounds can't be located the exception is swallowed, leaving
                        // those slots null, which speakPreHint then returns.
                        try
                        {
                            hintVoice[0] = BridgeBaron.Helpers.FileHelper.getHintSoundFile(1);
                            hintVoice[1]= BridgeBaron.Helpers.FileHelper.getHintSoundFile(2);
                            hintVoice[2] = BridgeBaron.Helpers.FileHelper.getHintSoundFile(3);
                        }
                        catch (Exception E) { }
                        // Assigned last, after every table is ready, so the outer null check never
                        // lets a caller reach half-built tables.
                        instance = new Calls();
                    }
                }

                return instance;
            }
        }

        public string getName(int value) {
            // -1 means any call and is not in the table, so it gets the localized Any text instead
            // of a lookup; any other value absent from the table makes the dictionary indexer
            // throw.
            if (value == -1) return BridgeBaron.Types.BBStrings.GetString("Any"); 
            else
                return allCallsByValue[value].name;
        }
        
        public ImageSource getImage(int value) {
            // -1 has no image.
            if (value == -1) return null; 
            else
                return allCallsByValue[value].image;
        }

        public string getTitle(int value)
        {
            Call c = allCallsByValue[value];
            if (c == null) return "";
            return c.title;
        }

        public Call getCall(int value) {
            return allCallsByValue[value];
        }

        /// <summary>
        /// Always prefixes ltitle; for passes and doubles ltitle is empty, so this matches
        /// Call.getShortHTMLTitle for every listed call.
        /// </summary>
        public string getHTMLTitle(int value) {
            Call c = allCallsByValue[value];
            if (c == null) return "";
            return c.ltitle + c.htmlstitle;
        }

        public Call GetCallByName(String name)
        {
            return allCallsByName[name];
        }

        /// <summary>
        /// The bound value is ignored; parameter names the image, e.g. 3h, and the per-language
        /// file path is returned when it exists, otherwise the pack path of the shared image.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String file1 = Path.Combine(BridgeBaron.Helpers.FileHelper.DataFilesPath, SettingsSingletonModel.Instance.Language, String.Format("Calls/{0}.png", parameter));
            if (File.Exists(file1)) return file1;
            return String.Format("/BridgeBaronOnline;component/assets/Shared/Calls/{0}.png", parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: bindings using this converter can't write back.
            throw new NotSupportedException();
        }

        public String speakCallByTag(int tag)
        {
            // Voice is null when the bid's sound file wasn't found while the table was built.
            Call c = allCallsByValue[tag];
            if (c != null)
                return c.Voice;
            return "";            
        }

        public String speakPreHint(int index)
        {
            // Index 0..2 maps to hint sounds 1..3 loaded in Instance; any other index yields an
            // empty string.
            if (index >=0 && index<hintVoice.Count())
            return hintVoice[index];

            return "";
        }
    }
}
