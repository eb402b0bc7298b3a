/*
 * Holds the mutable state of one game session for binding: the current deal number and its
 * navigation, mode flags, auction, hands, dealer and vulnerability, table rotation, and tournament
 * or match data. Deal numbers come from a random draw (LongRandom), from sequential stepping, or
 * from a prepared dealNumbers list walked by dealNumbersPosition, where -2 means no list is
 * active. Changing the deal number or the list position raises change notices for dealnumber and
 * BoardLabel. Several values are WPF dependency properties so views can bind to them. The
 * constructors and Reset seed a game from saved settings, a fresh draw or an online table.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BridgeBaronEngine;
using BridgeBaron.Enum;
using BridgeBaron.Properties;
using BridgeBaron.Types;

namespace BridgeBaron.Models
{
    public class GameData : BaseModel
    {
        /// <summary>
        /// Upper limit of deal numbers in demo mode; the dealnumber setter and the stepping methods
        /// wrap around it.
        /// </summary>
        public const int demodeal = 24;

        public int _dealnumber = 0;
        private String _newdealnumber = null;       


        public int dealnumber { 
            get {
                return _dealnumber;
            } 
            // In demo mode a value above demodeal is replaced by 1 without raising change notices;
            // otherwise the value is stored and dealnumber and BoardLabel are announced.
            set {
                if (SettingsSingletonModel.Instance.DemoMode && value > demodeal)
                {
                    _dealnumber = 1;
                } else
                {
                    _dealnumber = value;
                    NotifyPropertChanged("dealnumber");
                    NotifyPropertChanged("BoardLabel");
                }
            }
        }

        private String newDealNumberValue;
        public String newdealnumber
        {
            get => newDealNumberValue;
            set => newDealNumberValue = value;
        }

        public eGameType gameType = SettingsSingletonModel.Instance.GameType;
        public ecDealSourceType dealSourceType = ecDealSourceType.ENTERED_DEAL;

        public bool OnlinePlayPracticeMode
        {
            get
            {
                // Reads onlineTable, so that field must be set first, as the Table constructor and
                // Reset do.
                return onlineTable.IsPr;
            }
        }

        public bool PlayBridgeMode {
            get {
                
                // True only when none of these six mode flags is set.
                return (!OnlinePlaySlaveMode && !DealGeneratorMode && !ConventionPracticeMode && !ChallengesMode && !TournamentsMode && !BridgeMatchMode);
                
            }
        }

        public bool OnlineBridgeMode {
            get {
                // True for either side of an online game.
                return (OnlinePlaySlaveMode || OnlinePlayMasterMode);
            }
        }

        public int dealNumbersPosition
        {
            get
            {
                return _dealNumbersPosition;
            }
            set
            {
                // Setting the position only refreshes BoardLabel; nextDeal and previousDeal are
                // what load the deal at a position.
                _dealNumbersPosition = value;
                NotifyPropertChanged("BoardLabel");
                
            }
        }

        public bool DealGeneratorMode = false;
        public bool ConventionPracticeMode = false;
        public bool TournamentsMode = false;
        public bool OnlinePlaySlaveMode = false;
        public bool OnlinePlayMasterMode = false;
        public bool ChallengesMode = false;
        public bool LibraryMode = false;
        public bool NewEditMode = false;
        public bool BridgeMatchMode = false;
        public bool ExtraHint = false;
        public Table onlineTable = null;

        /// <summary>
        /// Seat shown at the bottom; the default 2 matches rotate 0 in rotateHands.
        /// </summary>
        public int MySeat = 2;

        public static DependencyProperty GeneratedDealsProperty =
            DependencyProperty.Register("GeneratedDeals",
            typeof(ObservableCollection<DGResult>),
            typeof(GameData),
            new FrameworkPropertyMetadata());

        public ObservableCollection<DGResult> GeneratedDeals{
            get {
                return (ObservableCollection<DGResult>)GetValue(GeneratedDealsProperty);
            }
            set {
                SetValue(GeneratedDealsProperty, value);
            }
        }

        public static DependencyProperty CurrentSessionProperty =
           DependencyProperty.Register("CurrentSession",
           typeof(TournamentSession),
           typeof(GameManager_Tournament),
           new FrameworkPropertyMetadata());

        public static DependencyProperty BridgeMatchProperty =
           DependencyProperty.Register("BridgeMatch",
           typeof(BridgeMatchFile),
           typeof(GameData),
           new FrameworkPropertyMetadata());

        public static DependencyProperty CurrentSessionScoreProperty =
           DependencyProperty.Register("CurrentSessionScore",
           typeof(ObservableCollection<TournamentScoreRow>),
           typeof(GameData),
           new FrameworkPropertyMetadata(new ObservableCollection<TournamentScoreRow>()));

        public static DependencyProperty CurrentSessionBoardScoreProperty =
          DependencyProperty.Register("CurrentSessionBoardScore",
          typeof(ObservableCollection<TournamentScoreRow>),
          typeof(GameData),
          new FrameworkPropertyMetadata(new ObservableCollection<TournamentScoreRow>()));

        public int TournamentScoringMethod = 0;
       
        public String m_score = "";

        public ObservableCollection<int> calls = new ObservableCollection<int>();
        public ObservableCollection<int> callsT1 = new ObservableCollection<int>();

        public int[,] originalHands = new int[4, 4];
        public int[,] currentHands = new int[4, 4];

        public int dealer = 0;
        public bool[] vul = new bool[2];
        /// <summary>
        /// -1 means not yet set; Reset restores both to -1.
        /// </summary>
        public int declarer = -1;
        public int dummy = -1;


        public ObservableCollection<int> dealNumbers = new ObservableCollection<int>();
        /// <summary>
        /// -2 means no deal list is being walked; 0 and up index dealNumbers.
        /// </summary>
        public int _dealNumbersPosition = -2;

        public Challenge CurrentChallenge
        {
            get => currentChallenge;
            set => currentChallenge = value;
        }
        private Challenge currentChallenge;

        public LibraryDeal CurrentDeal
        {
            get => currentDeal;
            set => currentDeal = value;
        }
        private LibraryDeal currentDeal;

        public TournamentSession CurrentSession {
            get {
                return (TournamentSession)GetValue(CurrentSessionProperty);
            }
            set {
                SetValue(CurrentSessionProperty, value);
            }
        }

        public BridgeMatchFile BridgeMatch
        {
            get
            {
          
                return (BridgeMatchFile)GetValue(BridgeMatchProperty);
            }
            set
            {
                SetValue(BridgeMatchProperty, value);
            }

        }


        public ObservableCollection<TournamentScoreRow> CurrentSessionScore {
            get
            {
                return (ObservableCollection<TournamentScoreRow>)GetValue(CurrentSessionScoreProperty);
            }
            set
            {
                SetValue(CurrentSessionScoreProperty, value);
            }
        }

        public ObservableCollection<TournamentScoreRow> CurrentSessionBoardScore
        {
            get
            {
                return (ObservableCollection<TournamentScoreRow>)GetValue(CurrentSessionBoardScoreProperty);
            }
            set
            {
                SetValue(CurrentSessionBoardScoreProperty, value);
            }
        }

        public static DependencyProperty RotateProperty =
            DependencyProperty.Register("Rotate",
            typeof(int),
            typeof(GameData),
            new FrameworkPropertyMetadata(0));


        public int rotate {
            get {
                return (int)GetValue(RotateProperty);
            }
            set {
                SetValue(RotateProperty, value);
            }
        }

        /// <summary>
        /// The play-for list: 0 South, 1 North (the table turned 180 degrees), -1 another seat.
        /// A choice turns the table through the mode's ForceRotation.
        /// </summary>
        public int PlayFor {
            get {
                return rotate == 0 ? 0 : rotate == 180 ? 1 : -1;
            }
            set {
                // The setter doesn't store rotate itself: it asks GameManager.ForceRotation for
                // 180 when value is 1 and for 0 for any other value, -1 included.
                GameManager.Instance.ForceRotation(value == 1 ? 180 : 0);
            }
        }

        public String BoardLabel
        {
            get{
                // A negative position shows only the list size; otherwise a 1-based board number,
                // e.g. position 2 of 10 shows Board 3 of 10.
                if (dealNumbersPosition < 0) return String.Format("Number of Boards: {0} ",dealNumbers.Count);
                return String.Format("Board {0} of {1}", dealNumbersPosition + 1, dealNumbers.Count);
            }
        }


        public GameData(Boolean newgame) {
            CurrentSession = null;
            // Fresh collections replace the metadata defaults, which are single objects shared by
            // every GameData.
            CurrentSessionBoardScore = new ObservableCollection<TournamentScoreRow>();
            CurrentSessionScore = new ObservableCollection<TournamentScoreRow>();

            // A new game clears the saved score and draws a deal number; otherwise the saved short
            // deal number is reused, still through the setter, so demo clamping applies.
            if (newgame) {
                SettingsSingletonModel.Instance.SavedScore = "";
                // LongRandom(1, 24) yields 1..23, so demo deal 24 is never the one drawn here.
                if (SettingsSingletonModel.Instance.DemoMode) dealnumber = (int)LongRandom(1, demodeal, new Random());
                else dealnumber = (int)LongRandom(1, Settings.Default.MaxShortDealNumber, new Random());

                newdealnumber = null;
            } else {
                dealnumber = SettingsSingletonModel.Instance.ShortDealNumber;
                newdealnumber = null;
            }
            gameType = SettingsSingletonModel.Instance.GameType;
        }

        /// <summary>
        /// table must not be null; its game type and slam flag set gameType and dealSourceType.
        /// </summary>
        public GameData(Table table)
        {
            CurrentSessionScore = new ObservableCollection<TournamentScoreRow>();
            if (SettingsSingletonModel.Instance.DemoMode) dealnumber = (int)LongRandom(1, demodeal, new Random());
            else dealnumber = (int)LongRandom(1, Settings.Default.MaxShortDealNumber, new Random());
            onlineTable = table;
            gameType = (eGameType)onlineTable.Gt;
            if (onlineTable.IsSlam) dealSourceType = ecDealSourceType.RANDOM_SLAM_HAND;

        }

        public void shuffle(){
            
            // Leaves any deal list and draws a new random deal.
            dealNumbersPosition = -2;
            if (SettingsSingletonModel.Instance.DemoMode) dealnumber = (int)LongRandom(1, demodeal, new Random());
            else dealnumber = (int)LongRandom(1, Settings.Default.MaxShortDealNumber, new Random());
            newdealnumber = null;
        }

        public Boolean HasMoreDeals {
            get {
                // False outside list mode and on the list's last board.
                if (dealNumbersPosition < 0) return false;
                if (dealNumbersPosition + 1 >= dealNumbers.Count) return false;

                return true;
            }
        }

        public int nextDeal() {
            // In list mode (position above -2, so -1 counts) step forward and load that listed
            // deal; stepping past the end leaves list mode and falls through to sequential
            // numbering.
            if (dealNumbersPosition > -2) {
                dealNumbersPosition += 1;
                if (dealNumbersPosition >= dealNumbers.Count)
                {    dealNumbersPosition = -2;            }
                else
                {
                    dealnumber = dealNumbers[dealNumbersPosition];
                    return dealnumber;
                }
                
            }

            // Sequential stepping returns 1 at the demo limit, at 32767 and at 0 without storing
            // it; otherwise e.g. dealnumber 5 becomes 6 through the setter and is returned.
            if (SettingsSingletonModel.Instance.DemoMode && dealnumber == demodeal) return 1;
            if (dealnumber == 32767) return 1;
            if (dealnumber == 0) return 1;

            dealnumber++;

            return dealnumber;
        }

        public int previousDeal() {

            // List mode steps back; going below the first board leaves list mode and continues
            // with the sequential rules.
            if (dealNumbersPosition > -2)
            {
                dealNumbersPosition -= 1;
                if (dealNumbersPosition < 0)
                {    dealNumbersPosition = -2;            }
                else
                {
                    dealnumber = dealNumbers[dealNumbersPosition];
                    return dealnumber;
                }
            }
            // At the demo limit this returns 23 and at 32767 returns 32766, storing neither; 0
            // returns 1; otherwise dealnumber is decremented, so 1 becomes 0.
            if (SettingsSingletonModel.Instance.DemoMode && dealnumber == demodeal) return demodeal - 1;
            if (dealnumber == 32767) return 32766;
            if (dealnumber == 0) return 1;

            dealnumber--;

            return dealnumber;
        }

        public int previousDeal(Boolean shortDealNumber) {
            // Both flag values step the same way.
            if (shortDealNumber == true) return previousDeal();
            else return previousDeal();
        }

        public int nextDeal(Boolean shortDealNumber) {
            if (shortDealNumber == true) return nextDeal();
            else return nextDeal();
        }

        /// <summary>
        /// Four random bytes become an int, which is folded into min..max-1: the long remainder by
        /// (max - min) lies in -(max-min-1)..(max-min-1), and its absolute value in 0..max-min-1.
        /// For example, min 1 and max 24 give 1..23.
        /// </summary>
        public static long LongRandom(long min, long max, Random rand)
        {
            byte[] buf = new byte[4];
            rand.NextBytes(buf);
            int longRand = BitConverter.ToInt32(buf, 0);
            return (Math.Abs(longRand % (max - min)) + min);
        }

        public static Boolean IsValidShortDeal(String text){
            try{
                // Accepts only numbers strictly between 0 and MaxShortDealNumber; text that isn't
                // a number or overflows a long throws inside the try and yields false.
                if (Convert.ToInt64(text) > 0 && Convert.ToInt64(text) < Settings.Default.MaxShortDealNumber) return true; else return false;
            } catch (Exception e){}
            return false;
        }


        public void rotateHands(int seatToBottom)
        {
            MySeat = seatToBottom;
            // Maps the bottom seat to an angle: 1 to 90, 0 to 180, 3 to 270, and 2 or any other
            // value to 0.
            switch (seatToBottom) {
                case 1:
                    rotate = 90;
                    break;
                case 0:
                    rotate = 180;
                    break;
                case 3:
                    rotate = 270;
                    break;
                default:
                    rotate = 0;
                    break;
            }
        }

        public void Reset(Table table)
        {
            // Returns the session to defaults for a new online table; LibraryMode, NewEditMode,
            // BridgeMatchMode, ExtraHint, BridgeMatch, dealNumbers and dealNumbersPosition keep
            // their values.
            dealnumber = 0;
            newdealnumber = null;
            gameType = eGameType.RUBBER;
            dealSourceType = ecDealSourceType.ENTERED_DEAL;

            DealGeneratorMode = false;
            ConventionPracticeMode = false;
            TournamentsMode = false;
            ChallengesMode = false;
            OnlinePlaySlaveMode = false;
            OnlinePlayMasterMode = false;

            onlineTable = null;

            MySeat = 2;

            TournamentScoringMethod = 0;

            m_score = "";

            calls = new ObservableCollection<int>();
            callsT1 = new ObservableCollection<int>();

            originalHands = new int[4, 4];
            currentHands = new int[4, 4];

            dealer = 0;
            vul = new bool[2];
            declarer = -1;
            dummy = -1;

            // The draw spans the full range; in demo mode the dealnumber setter then turns any
            // value above 24 into 1.
            dealnumber = (int)LongRandom(1, Settings.Default.MaxShortDealNumber, new Random());

            // table must not be null; it supplies the game type and slam source as in the Table
            // constructor.
            onlineTable = table;
            gameType = (eGameType)onlineTable.Gt;
            if (onlineTable.IsSlam) dealSourceType = ecDealSourceType.RANDOM_SLAM_HAND;

            CurrentSession = null;
        }

        
    }
}
