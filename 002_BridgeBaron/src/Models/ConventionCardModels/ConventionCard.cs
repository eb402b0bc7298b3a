/*
 * Wraps one bidding-engine convention card that is identified by a name taken from its file name.
 * The engine card is loaded lazily by loadCardFromEngine, which builds the Macintosh convention
 * list from it. Every listed item shares that same engine object, so toggling an item changes this
 * card. saveConventionCard writes the engine state into the custom-card folder and then marks the
 * card custom. reloadFromEngine discards the engine object so that the list is rebuilt from disk.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Threading;
using BridgeBaron.Views;
using BridgeBaron.Helpers;
using BridgeBaron.Types;
using BridgeBaronEngine;


namespace BridgeBaron.Models.ConventionCardModels
{
	public class ConventionCard
	{
		/// <summary>
		/// Stays null until loadCardFromEngine runs; a non-null value is what marks the card as
		/// loaded.
		/// </summary>
		public BiddingConventionCard engineCC;
		private string name;
				private string displayTitle;
						private string filePath;
						private ObservableCollection<ConventionToPractice> conventionsList;
						private ObservableCollection<ConventionToPractice> conventionsListMac;
						private bool custom;

				public string Name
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

				public string DisplayTitle
		{
			get
			{
				return displayTitle;
			}
			set
			{
				displayTitle = value;
			}
		}

				public string FilePath
		{
			get
			{
				return filePath;
			}
			set
			{
				filePath = value;
			}
		}

				public ObservableCollection<ConventionToPractice> ConventionsList
		{
			get
			{
				return conventionsList;
			}
			set
			{
				conventionsList = value;
			}
		}

				public ObservableCollection<ConventionToPractice> ConventionsListMac
		{
			get
			{
				return conventionsListMac;
			}
			set
			{
				conventionsListMac = value;
			}
		}

				public bool isCustom
		{
			get
			{
				return custom;
			}
			set
			{
				custom = value;
			}
		}

		public bool saveCC = false;


		public ConventionCard()
		{

			ConventionsList = new ObservableCollection<ConventionToPractice> ();
			ConventionsListMac = new ObservableCollection<ConventionToPractice> ();
		}

		/// <summary>
		/// Name is the file name without its extension, so "cards/Acol.bbp" gives "Acol". That name
		/// then drives the display-title lookup, the engine load path and the save path.
		/// </summary>
		public ConventionCard(string filePath, bool isCustom)
		{
			FilePath = filePath;
			this.isCustom = isCustom;
			Name = System.IO.Path.GetFileNameWithoutExtension(filePath);

			DisplayTitle = BBStrings.GetString(Name);

			ConventionsList = new ObservableCollection<ConventionToPractice> ();
			ConventionsListMac = new ObservableCollection<ConventionToPractice> ();
		}

		public void loadCardFromEngine()
		{
			// Returning early keeps the existing lists and engine object on repeated calls;
			// reloadFromEngine clears engineCC to force a rebuild.
			if (engineCC != null)
				return;
			
			ConventionsList = new ObservableCollection<ConventionToPractice> ();
			ConventionsListMac = new ObservableCollection<ConventionToPractice> ();

			// The engine card is opened from the path FileHelper derives from Name, not from
			// FilePath.
			engineCC = new BiddingConventionCard(FileHelper.getConventionCardFilePath(Name));

			int Convs = engineCC.numberOfMacConvetions;
			for (int i = 0; i < Convs; i++)
			{

				// A convention is listed if it can be selected, is required, or is already turned
				// on. Every other convention is skipped.
				if (!engineCC.IsSelectableOnMacintosh(i)&&!engineCC.IsConventionRequiredOnMacintosh(i)&&!engineCC.IsConventionTurnedOnOnMacintosh(i))
					continue;

				ConventionToPractice cvnt = new ConventionToPractice (i, true);
				// Sharing this card's engine object lets the item's MacOnOff setter write straight
				// into this card.
				cvnt.engineCC = engineCC;

				ConventionsListMac.Add (cvnt);
			}

		}

		/// <summary>
		/// Requires loadCardFromEngine to have run first, since it forwards to engineCC.
		/// </summary>
		public void loadValueForSlot(string value, string slot)
		{
			engineCC.loadValue(value, slot);
		}

		public void saveConventionCard()
		{
			if (!Directory.Exists(FileHelper.CustomConventionPath))
				Directory.CreateDirectory (FileHelper.CustomConventionPath);
			
			// The target is the custom folder plus Name and ".bbp"; a card loaded as "Acol"
			// overwrites "Acol.bbp" there.
			engineCC.saveToFile (System.IO.Path.Combine (FileHelper.CustomConventionPath, Name + ".bbp"));

			isCustom = true;
			// FilePath and isCustom are updated only after the write returns, so a failed save
			// leaves them unchanged.
			FilePath = System.IO.Path.Combine (FileHelper.CustomConventionPath, Name + ".bbp");

		}

		public void reloadFromEngine()
		{
			engineCC = null;
			loadCardFromEngine ();
		}

		public void deleteConventionCard()
		{
			try
			{
				// Any failure, including a missing file, is swallowed and the card object is left
				// as it was.
				File.Delete(string.Format("{0}/{1}.bbp", FileHelper.CustomConventionPath, Name));
			}
			catch (Exception)
			{
			}

		}

	}
}
