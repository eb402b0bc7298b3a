/*
 * Builds a clickable card button holding a rank, a suit, text forms of its title and two preloaded
 * images for face and back. The face image comes from a style folder under the data files path
 * when that file exists, else from a resource bundled in the application. IsFaceUp and IsActive
 * decide which image is the content, and a click hands the card to the controller stored in
 * ActionDelegate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Types;

namespace BridgeBaron.GUI
{
    public class Card : System.Windows.Controls.Primitives.ButtonBase
    {
        // Define a dependency property for the user input property
        public static DependencyProperty IsFaceUpProperty = DependencyProperty.Register("IsFaceUp", typeof(Boolean), typeof(Card), new FrameworkPropertyMetadata(false, OnIsFaceUpChanged));
        /// <summary>
        /// Changing IsActive only re-applies the face or back image according to IsFaceUp; the
        /// shown code gives it no other effect.
        /// </summary>
        public static DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(Boolean), typeof(Card), new FrameworkPropertyMetadata(false, OnIsActiveChanged));
        public static DependencyProperty IsHighLightedProperty = DependencyProperty.Register("IsHighLighted", typeof(Boolean), typeof(Card), new FrameworkPropertyMetadata(false));
        
        public readonly int rank;
        public readonly int suit;
        public readonly string cardTitle;
        public readonly string cardName;
        public readonly string cardSuit;
        public readonly string cardFrameSuit;
        public readonly string cardRank;
        public readonly string cardHTMLTitle;
        public readonly Image cardFace = new Image();
        public readonly Image cardBack = new Image();
        public readonly SolidColorBrush brush = CardDeck.redBrush;
        public int TrickPosition = 0;
        public bool winnerCard = false;
        /// <summary>
        /// A click acts only when this holds a HandController or SuitController; null or any other
        /// object makes clicks do nothing.
        /// </summary>
        public object ActionDelegate;
        /// <summary>
        /// Path of the card's sound, or null when the lookup in the constructor throws.
        /// </summary>
        public string Voice;

        public Card(int rank, int suit, string name, string title, SolidColorBrush brush, string frameSuit)
        {
            this.rank = rank;
            this.suit = suit;
            this.brush = brush;
            // Packs rank into the low 13 bits and suit above them, e.g. rank 12, suit 1 gives 12 |
            // 8192 = 8204; ranks of 8192 or more would overlap the suit bits.
            Tag = rank | suit<<13;
            cardTitle = title;
            // A three-character title takes two characters for the rank, so "10S" gives rank "10"
            // and suit "S"; any other length uses the first two characters, which needs a title of
            // at least two.
            if (cardTitle.Length == 3)
            {
                cardRank = String.Format("{0}{1}", cardTitle[0], cardTitle[1]);
                cardSuit = cardTitle[2].ToString();
            }
            else
            {
                cardRank = cardTitle[0].ToString();
                cardSuit = cardTitle[1].ToString();
            }
            cardFrameSuit = frameSuit;
            cardName = name;
            cardHTMLTitle = BBStrings.SuitToHTML(title);
            string subFolder = "Cards";
            if (SettingsSingletonModel.Instance.EasyToReadCards)
                subFolder = "Cards/iPad";

            // Looks for DataFilesPath/CardFace/subfolder/name.png on disk first; without that file
            // the same subfolder and name are loaded as a bundled resource through a relative pack
            // path.
            string path = System.IO.Path.Combine(FileHelper.DataFilesPath,
                                             SettingsSingletonModel.Instance.CardFace,
                                             subFolder,
                                             String.Format("{0}.png", cardName));

            if(System.IO.File.Exists(path))
            {
                cardFace.Source = new BitmapImage(new Uri(path));
            }
            else
            {
                cardFace.Source = new BitmapImage(new Uri(String.Format("/BridgeBaronOnline;component/assets/Shared/{0}/{1}.png", 
                                                                        subFolder, cardName), 
                                                          UriKind.Relative));
            }

            cardBack.Source = new BitmapImage(new Uri(String.Format("/BridgeBaronOnline;component/assets/Shared/CardBacks/{0}",
                                                                    SettingsSingletonModel.Instance.CardBack), 
                                                      UriKind.Relative));
            Content = cardFace;
            // IsActive defaults to false, so this set fires OnIsActiveChanged, and since IsFaceUp
            // is still false the face content just assigned is replaced by the back; a new card
            // therefore shows its back.
            IsActive = true;
            IsEnabled = true;
            Click += OnClick;
            MouseEnter += OnMouseOver;
            ClipToBounds = false;
            // Any exception from the sound lookup is swallowed so the card is still built, leaving
            // Voice null.
            try
            {
                Voice = FileHelper.getCardSoundFile(cardName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Repeats the constructor's face lookup with current settings; it swaps the Source of the
        /// existing Image, so a card showing its face updates without Content changing.
        /// </summary>
        public void updateFace()
        {
            string subFolder = "Cards";
            if (SettingsSingletonModel.Instance.EasyToReadCards)
                subFolder = "Cards/iPad";

            string path = System.IO.Path.Combine(FileHelper.DataFilesPath,
                                             SettingsSingletonModel.Instance.CardFace,
                                             subFolder,
                                             String.Format("{0}.png", cardName));

            if (System.IO.File.Exists(path))
            {
                cardFace.Source = new BitmapImage(new Uri(path));
            }
            else
            {
                cardFace.Source = new BitmapImage(new Uri(String.Format("/BridgeBaronOnline;component/assets/Shared/{0}/{1}.png",
                                                                        subFolder, cardName),
                                                          UriKind.Relative));
            }
        }

        public void updateBack()
        {
            cardBack.Source = new BitmapImage(new Uri(String.Format("/BridgeBaronOnline;component/assets/Shared/CardBacks/{0}",
                                                                    SettingsSingletonModel.Instance.CardBack),
                                                      UriKind.Relative));
        }

        public Boolean IsFaceUp
        {
            get { return (Boolean)GetValue(IsFaceUpProperty); }
            set { SetValue(IsFaceUpProperty, value); }
        }

        /// <summary>
        /// Swaps the content between the two stored images; nothing is reloaded.
        /// </summary>
        private static void OnIsFaceUpChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            Card card = (Card)source;
            if ((Boolean)e.NewValue)
                card.Content = card.cardFace;
            else
                card.Content = card.cardBack;
        }

        public Boolean IsActive
        {
            get { return (Boolean)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        private static void OnIsActiveChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            Card card = (Card)source;
            if (card.IsFaceUp)
                card.Content = card.cardFace;
            else
                card.Content = card.cardBack;
        }
        public Boolean IsHighLighted
        {
            get { return (Boolean)GetValue(IsHighLightedProperty); }
            set { SetValue(IsHighLightedProperty, value); }
        }
        private void OnClick(Object sender, RoutedEventArgs e)
        {
            if (ActionDelegate == null)
                return;
            if(ActionDelegate is Classes.Common.HandController)
                (ActionDelegate as Classes.Common.HandController).MakePlay(this);
            else if(ActionDelegate is Controllers.SuitController)
                (ActionDelegate as Controllers.SuitController).MakePlay(this);
        }
        private void OnMouseOver (Object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Number of children in the parent, this card included, or 0 without a parent; a parent
        /// that is not a Panel makes the as-cast null and the access throws.
        /// </summary>
        public int ParentCount
        {
            get
            {
                return Parent != null ? (Parent as Panel).Children.Count : 0;
            }
        }

        public int ParentIndex
        {
            get
            {
                return Parent != null ? (Parent as Panel).Children.IndexOf(this) : 0;
            }
        }
    }
}
