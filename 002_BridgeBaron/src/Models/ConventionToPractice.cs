/*
 * Row model for one convention, identified by its index in the engine tables. The one-argument
 * constructor serves the practice list: it looks up names and sets the row colour from a fixed
 * index table. The two-argument constructor serves the card's Macintosh list. The Mac properties
 * read and write through the shared engineCC, which the creator must assign before using them.
 * CPRequested links the row's check box to GameManager's selected-conventions list.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using BridgeBaronEngine;
using BridgeBaron.Helpers;
using BridgeBaron.Types;

namespace BridgeBaron.Models
{
	public class ConventionToPractice : BaseModel
	{
		/// <summary>
		/// Not set by either constructor; ConventionCard assigns it right after construction, and
		/// the Mac properties and OnOff dereference it.
		/// </summary>
		public BiddingConventionCard engineCC;
		private string name;
		private string helpFileName;
		private int id;
		private string slotValueText;
		private string slotName;

		public ConventionToPractice(int index)
		{
			idg = index;
			Name = Conventions.ConventionDGForIndex(index);
			HelpFileName = Conventions.ConventionHelpFor(Conventions.ConventionNameDGForIndex(index));
			// The index table decides the colour. Index 4 is listed, so isNearMiss returns false,
			// noNearMisses becomes true and the row is LightYellow. Index 5 is not listed, so the
			// row is White.
			noNearMisses = !isNearMiss(index);
		}
		public ConventionToPractice(int index, bool mac)
		{
			idg = index;
			if (mac)
				Name = Conventions.ConventionMacForIndex(index);
			else
				Name = Conventions.ConventionForIndex(index);
			// The help name always comes from the Mac name table, whichever table supplied Name.
			HelpFileName = Conventions.ConventionHelpFor(Conventions.ConventionNameMacForIndex(index));
		}

		public new string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string HelpFileName
		{
			get
			{
				return helpFileName;
			}
			set
			{
				helpFileName = value;
			}
		}

		public int idg
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public bool MacOnOff
		{
			get
			{
				return engineCC.IsConventionTurnedOnOnMacintosh(idg);
			}
			set
			{
				if (value)
				{
					engineCC.TurnOnMacintoshConvention(idg);
				}
				else
				{
					// Switching off a required convention is ignored, so required conventions stay
					// on.
					if (engineCC.IsConventionRequiredOnMacintosh(idg))
						return;
					engineCC.TurnOffMacintoshConvention(idg);
				}
			}
		}

		public bool MacRequired
		{
			get
			{
				return engineCC.IsConventionRequiredOnMacintosh(idg);
			}
		}

		public bool MacSelectable
		{
			get
			{
				return engineCC.IsSelectableOnMacintosh(idg);
			}
		}
		private const string HelpFilePathTemplate = "{0}\\help\\bb_refs\\{1}.htm";
		public Visibility ShowInfo
		{
			get
			{
				// The name must be longer than one character, so a null or one-character name
				// hides the info control.
				if (HelpFileName != null && HelpFileName.Length > 1)
					return Visibility.Visible;
				else
					return Visibility.Hidden;
			}
		}
		public string GetInfo()
		{
			try
			{
				return System.IO.File.ReadAllText(FileHelper.getCCHelpFile(HelpFileName));
			}
			catch (Exception)
			{
				// Any read failure yields the localized "NoFileSTR" text instead of an exception.
				return BBStrings.GetString("NoFileSTR");
			}
		}
		private bool noNearMisses = false;

		public SolidColorBrush RowColour
		{
			get
			{
				if (noNearMisses)
					return System.Windows.Media.Brushes.LightYellow;
				else
					return System.Windows.Media.Brushes.White;
			}
		}

		public string slotValue
		{
			get
			{
				return slotValueText;
			}
			set
			{
				slotValueText = value;
			}
		}

		public string slot
		{
			get
			{
				return slotName;
			}
			set
			{
				slotName = value;
			}
		}

		/// <summary>
		/// The check box of the convention practice list: checking a convention selects it for practice.
		/// </summary>
		public bool CPRequested
		{
			// The checked state is true only while this row object is in the selected list; the
			// setter passes the engine index instead.
			get { return GameManager.Instance.SelectedConventionsList.Contains(this); }
			set
			{
				if (value) GameManager.Instance.CPTurnONConvention(idg);
				else GameManager.Instance.CPTurnOFFConvention(idg);
			}
		}

		public bool OnOff { 
			get
			{
				// Without a slot name the row reports off without querying the engine.
				if(slot == null)
					return false;
				else
					return engineCC.boolValueForSlot(slot);
			}
		}

		private bool isNearMiss(int index)
		{
			switch(index)
			{
			case (4):
			case (34):
			case (35):
			case (36):
			case (41):
			case (44):
			case (47):
			case (48):
			case (49):
			case (50):
			case (53):
			case (69):
			case (72):
			case (80):
			case (82):
			case (83):
			case (86):
			case (87):
			case (99):
			case (114):
				// Returning false here makes the constructor set noNearMisses, which gives these
				// indexes the yellow row.
				return false;
			}
			return true;

		}
	}
}
