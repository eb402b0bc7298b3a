/*
 * Shows a card as two text elements, a suit and a rank, or shows a free text label in place of a
 * card. Setting Card or Label writes the text at once, but Framed is only read when Card is
 * assigned, so it must be set first to take effect.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace BridgeBaron.GUI
{
    public partial class cardLabel : UserControl
    {
        private Card _card;
        private bool _framed = false;
        private string _label;

        public cardLabel()
        {
            InitializeComponent();
        }

        [Category("Appearance"), Browsable(true),
        Description("Framed")]
        public bool Framed
        {
            get { return _framed; }
            // Changing this does not redraw a suit that is already shown.
            set { _framed = value; }
        }

        [Category("Appearance"), Browsable(true),
        Description("Card")]
        public Card Card
        {
            get { return _card; }

            set
            {
                // Assigning the same card instance again does nothing, so the text is not
                // rewritten.
                if (Object.ReferenceEquals(_card, value)) return;
                _card = value;
                if (_card == null)
                {
                    Suit.Text = "";
                    Rank.Text = "";
                }
                else
                {
                    // The framed suit text is used only when the operating system's major version
                    // is above 5; otherwise the plain suit text is shown.
                    if (_framed && Environment.OSVersion.Version.Major > 5) 
                        Suit.Text = _card.cardFrameSuit;
                     else
                        Suit.Text = _card.cardSuit;
                    Suit.Foreground = _card.brush;
                    Rank.Text = _card.cardRank;
                }
            }
        }

        [Description("Label")]
        [Category("Appearance"), Browsable(true)]
        public string Label
        {
            get { return _label; }

            set
            {
                if (_label == value) return;
                _label = value;
                if (_label == null)
                {
                    Suit.Text = "";
                    Rank.Text = "";
                }
                else
                {
                    Suit.Visibility = Visibility.Collapsed;
                    Rank.Text = _label;
                }
            }
        }
    }
}
