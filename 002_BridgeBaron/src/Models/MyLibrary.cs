/*
 * Holds the list of library files offered to the user. The user's own deals file always comes
 * first, followed by each path saved in the ListOfLibraryFiles setting, in order. In demo mode,
 * disposing deletes the own-deals file and ignores any error.
 */
using BridgeBaron.Enum;
using BridgeBaron.Helpers;
using BridgeBaron.Types;
using BridgeBaron.ViewModels;
using BridgeBaronEngine;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace BridgeBaron.Models {
	public class MyLibrary : BaseModel, IDisposable {
		public void Dispose() {
			if (SettingsSingletonModel.Instance.DemoMode) {
				try {
					System.IO.File.Delete(FileHelper.getMyDeals());
				} catch (Exception) { }
			}
		}
		public ObservableCollection<LibraryFile> libraryFiles = new ObservableCollection<LibraryFile>();
		public MyLibrary() : base() {
			libraryFiles.Add(new LibraryFile(FileHelper.getMyDeals()));
			foreach (string s in BridgeBaron.Properties.Settings.Default.ListOfLibraryFiles) {
				libraryFiles.Add(new LibraryFile(s));
			}
		}
		/// <summary>
		/// Paths are compared with ordinal, case-sensitive string equality; the first match wins
		/// when a path appears twice, and null means none matched.
		/// </summary>
		public LibraryFile findLibraryByPath(String filePath) {
			foreach (LibraryFile libraryFile in libraryFiles) {
				if (libraryFile.FilePath == filePath) return libraryFile;
			}
			return null;
		}

	}
}
