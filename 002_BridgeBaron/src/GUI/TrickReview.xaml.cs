/*
 * User control that shows one trick as four card views (top, right, bottom and left) plus a
 * trick-number label. Each property keeps its value in a backing field and, only when the value
 * changes, pushes it to the matching child control; Framed is applied to all four views. Releasing
 * the mouse on a card sends that card's Tag, as an int, to ForcePlay. ForcePlay routes the play to
 * GameManager or MyDealManager, depending on the game data and its edit mode.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.Models;
using BridgeBaron.Helpers;
using BridgeBaron.Controllers;
using System.Diagnostics.CodeAnalysis;
namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for TrickReview.xaml
    /// </summary>
    public partial class TrickReview : UserControl
    {
        /// <summary>
        /// Starts unframed. The getter returns this field, not the children's state, so changes
        /// made directly on a card view are not reflected here.
        /// </summary>
        private bool _framed = false;

        /// <summary>
        /// Backing fields for the properties below; each stays null until its property is set.
        /// </summary>
        private String _tricknumber = null;
        private String _toplabel = null;
        private String _bottomlabel = null;
        private String _rightlabel = null;
        private String _leftlabel = null;
        private Card _topcard = null;
        private Card _bottomcard = null;
        private Card _rightcard = null;
        private Card _leftcard = null;

        public TrickReview()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Unlike the other setters, Framed has no equality check, so setting the same value again
        /// still reapplies it to every view.
        /// </summary>
        [Description("Framed")]
        [Category("Appearance")]
        [Browsable(true)]
        public Boolean Framed
        {
            get { return _framed; }
            set
            {
                _framed = value;
                TopCardView.Framed = _framed;
                RightCardView.Framed = _framed;
                BottomCardView.Framed = _framed;
                LeftCardView.Framed = _framed;

            }
        }

        /// <summary>
        /// Strings compare by content, so setting an equal string skips the write to the label.
        /// </summary>
        [Description("Trick Number")]
        [Category("Appearance")]
        [Browsable(true)]
        public String tricknumber
        {
            get { return _tricknumber; }
            set
            {
                if (_tricknumber != value)
                {
                    _tricknumber = value;
                    ltricknumber.Content = value;
                }
            }
        }


        /// <summary>
        /// The four label setters share this pattern, each writing to its own card view's Label.
        /// </summary>
        [Description("Top Label")]
        [Category("Appearance")]
        [Browsable(true)]
        public String toplabel
        {
            get { return _toplabel; }
            set
            {
                if (_toplabel != value)
                {
                    _toplabel = value;
                    TopCardView.Label = value;
                }
            }
        }


        [Description("Bottom Label")]
        [Category("Appearance")]
        [Browsable(true)]
        public String bottomlabel
        {
            get { return _bottomlabel; }
            set
            {

                if (_bottomlabel != value)
                {
                    _bottomlabel = value;
                    BottomCardView.Label = value;
                }
            }
        }

        [Description("Right Label")]
        [Category("Appearance")]
        [Browsable(true)]
        public String rightlabel
        {
            get { return _rightlabel; }
            set
            {
                if (_rightlabel != value)
                {
                    _rightlabel = value;
                    RightCardView.Label = value;
                }
            }
        }

        [Description("Left Label")]
        [Category("Appearance")]
        [Browsable(true)]
        public String leftlabel
        {
            get { return _leftlabel; }
            set
            {
                if (_leftlabel != value)
                {
                    _leftlabel = value;
                    LeftCardView.Label = value;
                }
            }
        }

        /// <summary>
        /// On change, the card goes to TopCardView. Setting null empties the view and also makes
        /// the top click handler do nothing, since it checks for null.
        /// </summary>
        [Description("Top Card")]
        [Category("Appearance")]
        [Browsable(true)]
        public Card topcard
        {
            get { return _topcard; }
            set
            {
                if (_topcard != value)
                {
                    _topcard = value;
                    TopCardView.Card = value;
                }
            }
        }

        /// <summary>
        /// Same pattern for the other three card slots, each bound to its own card view.
        /// </summary>
        [Description("Bottom Card")]
        [Category("Appearance")]
        [Browsable(true)]
        public Card bottomcard
        {
            get { return _bottomcard; }
            set
            {
                if (_bottomcard != value)
                {
                    _bottomcard = value;
                    BottomCardView.Card = value;
                }
            }
        }

        [Description("Right Card")]
        [Category("Appearance")]
        [Browsable(true)]
        public Card rightcard
        {
            get { return _rightcard; }
            set
            {
                if (_rightcard != value)
                {
                    _rightcard = value;
                    RightCardView.Card = value;
                }
            }
        }

        [Description("Left Card")]
        [Category("Appearance")]
        [Browsable(true)]
        public Card leftcard
        {
            get { return _leftcard; }
            set
            {
                if (_leftcard != value)
                {
                    _leftcard = value;
                    LeftCardView.Card = value;
                }
            }
        }


        /// <summary>
        /// A tag of -1 means there is nothing to play. If gameData exists and NewEditMode is false,
        /// the live game handles the play. Otherwise, including when gameData is null, it goes to
        /// MyDealManager.
        /// </summary>
        private void ForcePlay(int cardtag)
        {
            if (cardtag == -1)
                return;

            if ((GameManager.gameData != null) && (GameManager.gameData.NewEditMode == false))
                GameManager.Instance.ForcePlay(cardtag);

            else
                MyDealManager.Instance.ForcePlay(cardtag);
        }


        /// <summary>
        /// Each MouseUp handler skips an empty slot, then unboxes the card's Tag. Tag must hold a
        /// boxed int, or the cast throws.
        /// </summary>
        private void BottomCardView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (bottomcard != null)
                ForcePlay((int)this.bottomcard.Tag);
        }

        private void TopCardView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Reads the backing field directly, which holds the same value the topcard getter
            // returns.
            if (topcard != null)
                ForcePlay((int)_topcard.Tag);
        }

        private void LeftCardView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (leftcard != null)
                ForcePlay((int)leftcard.Tag);
        }

        private void RightCardView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (rightcard != null)
                ForcePlay((int)rightcard.Tag);
        }

    }
}
