/*
 * Describes one bridge call: a packed integer value, its display titles, colour brush, image and
 * sound file. Bid values pack the level in the upper bits and the strain in the low four bits, so
 * Strain and Level decode them by masking and shifting. The constructor loads the image, then
 * normalises the titles into a plain short form and an HTML form, swapping doubles, redoubles,
 * passes and notrump for fixed or localized text. getShortHTMLTitle joins the level text to that
 * HTML form.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BridgeBaron.Models
{
    public class Call
    {

        public const int CLUBS = 0;
        public const int DIAMONDS = 1;
        public const int HEARTS = 2;
        public const int SPADES = 3;
        public const int NOTRUMPS = 4;
        public const int NO_SUIT = 5;

        public const int PASS = 0;
        public const int DBL = 1;
        public const int REDOUBLE = 2;

        /// <summary>
        /// Each bid is level * 16 + strain, e.g. THREE_HEARTS = 3 * 16 + HEARTS = 50; passes and
        /// doubles stay below 16, so they never collide with a bid.
        /// </summary>
        public const int ONE_CLUB = 16;
        public const int ONE_DIAMOND = 17;
        public const int ONE_HEART = 18;
        public const int ONE_SPADE = 19;
        public const int ONE_NOTRUMP = 20;
        public const int TWO_CLUBS = 32;
        public const int TWO_DIAMONDS = 33;
        public const int TWO_HEARTS = 34;
        public const int TWO_SPADES = 35;
        public const int TWO_NOTRUMPS = 36;
        public const int THREE_CLUBS = 48;
        public const int THREE_DIAMONDS = 49;
        public const int THREE_HEARTS = 50;
        public const int THREE_SPADES = 51;
        public const int THREE_NOTRUMPS = 52;
        public const int FOUR_CLUBS = 64;
        public const int FOUR_DIAMONDS = 65;
        public const int FOUR_HEARTS = 66;
        public const int FOUR_SPADES = 67;
        public const int FOUR_NOTRUMPS = 68;
        public const int FIVE_CLUBS = 80;
        public const int FIVE_DIAMONDS = 81;
        public const int FIVE_HEARTS = 82;
        public const int FIVE_SPADES = 83;
        public const int FIVE_NOTRUMPS = 84;
        public const int SIX_CLUBS = 96;
        public const int SIX_DIAMONDS = 97;
        public const int SIX_HEARTS = 98;
        public const int SIX_SPADES = 99;
        public const int SIX_NOTRUMPS = 100;
        public const int SEVEN_CLUBS = 112;
        public const int SEVEN_DIAMONDS = 113;
        public const int SEVEN_HEARTS = 114;
        public const int SEVEN_SPADES = 115;
        public const int SEVEN_NOTRUMPS = 116;

        public const int INVALID_BID = 133;
        public const int QUESTION_MARK = 266;

        public int intValue;
        public string title;
        public string stitle = "";
        public string htmlstitle = "";
        public string ltitle = "";
        public string name;
        public ImageSource image = null;
        public SolidColorBrush brush;
        public String Voice;

        public Call(int value, String ttitle, SolidColorBrush brush, String tstitle, String tltitle, String imagename, Boolean localize) {
            intValue = value;
            title = ttitle;
            name = imagename;
            stitle = tstitle;
            ltitle = tltitle;
            this.brush = brush;

            // Image loading failures are swallowed and leave image null, so a Call is still built
            // when its picture can't be loaded.
            try {
                if (localize == true) {
                    // With localize set, a per-language copy under the data files folder takes
                    // precedence; without it, or when that file is absent, the shared image packed
                    // in the application assembly is used.
                    String file1 = Path.Combine(BridgeBaron.Helpers.FileHelper.DataFilesPath, SettingsSingletonModel.Instance.Language, String.Format("Calls/{0}.png", imagename));

                    if (File.Exists(file1)) {
                        image = new BitmapImage(new Uri(file1));
                    }
                    else {
                        image = new BitmapImage(new Uri(String.Format("/BridgeBaronOnline;component/assets/Shared/Calls/{0}.png", imagename), UriKind.Relative));
                    }
                }
                else {
                    image = new BitmapImage(new Uri(String.Format("/BridgeBaronOnline;component/assets/Shared/Calls/{0}.png", imagename), UriKind.Relative));
                }

            }
            catch (Exception E) { }


            // Order matters: the suit-symbol and stitle "pass" tests run first, so a call with an
            // empty stitle falls through to the Dbl, Rdbl, Pass and NT tests on title; any other
            // stitle is copied to htmlstitle unchanged.
            if (stitle.ToLower().Equals("♣")) { htmlstitle = "<font color='Black' >&clubs;</font>"; }
            else if (stitle.ToLower().Equals("♦")) { htmlstitle = "<font color='#E42217'>&diams;</font>"; }
            else if (stitle.ToLower().Equals("♥")) { htmlstitle = "<font color='#E42217' >&hearts;</font>"; }
            else if (stitle.ToLower().Equals("♠")) { htmlstitle = "<font color='Black' >&spades;</font>"; }
            else if (stitle.ToLower().Equals("pass")) { htmlstitle = BridgeBaron.Types.BBStrings.GetString("PassedOut");}
            else if (title.ToLower().Equals("dbl")) { htmlstitle = "X"; stitle = "X"; title = "X"; }
            else if (title.ToLower().Equals("rdbl")) { htmlstitle = "XX"; stitle = "XX"; title = "XX"; }
            else if (title.ToLower().Equals("pass")) { htmlstitle = BridgeBaron.Types.BBStrings.GetString("Pass"); stitle = BridgeBaron.Types.BBStrings.GetString("Pass"); title = BridgeBaron.Types.BBStrings.GetString("Pass"); }
            else if (stitle.ToLower().Equals("nt"))
            {
                // For notrump the level stays in ltitle while the localized NT text replaces NT in
                // title and becomes stitle, e.g. "3 NT" keeps "3 " and gains the localized suffix.
                htmlstitle = BridgeBaron.Types.BBStrings.GetString("NT");
                title = title.Replace("NT", BridgeBaron.Types.BBStrings.GetString("NT"));
                stitle = BridgeBaron.Types.BBStrings.GetString("NT"); }
            else htmlstitle = stitle;

            // A sound file that can't be found leaves Voice null rather than failing construction.
            try
            {
                Voice = BridgeBaron.Helpers.FileHelper.getBidSoundFile(imagename);
            }
            catch (Exception E) { }

        }

        /// <summary>
        /// Strain is the low four bits of a bid, e.g. 51 (3♠) &amp; 0x0f = 3 = SPADES; passes,
        /// doubles, 133 and 266 fall outside ONE_CLUB..SEVEN_NOTRUMPS and report NO_SUIT.
        /// </summary>
        public int Strain {
            get {
                if (intValue < Call.ONE_CLUB || intValue > Call.SEVEN_NOTRUMPS) return Call.NO_SUIT;
                return intValue & 0x0f;
            }
        }

        /// <summary>
        /// Level drops the strain bits, e.g. 51 &gt;&gt; 4 = 3; with no range check, PASS, DBL and
        /// REDOUBLE give 0.
        /// </summary>
        public int Level {
            get {
                return intValue >> 4;
            }
        }

        /// <summary>
        /// Values below ONE_CLUB get no level prefix, so a pass or double shows only its
        /// htmlstitle, while 3♥ gives "3" followed by the red heart markup.
        /// </summary>
        public String getShortHTMLTitle()
        {
            if (intValue < Call.ONE_CLUB) return htmlstitle;
            return ltitle + htmlstitle ;
        }
    }
}
