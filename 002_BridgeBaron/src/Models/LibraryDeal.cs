/*
 * Holds one deal from a library file for display. It keeps the zero-based engine index, a
 * one-based number for display, and a two-line display name built from the title and the
 * description.
 */
using System.ComponentModel;

using Awesomium.Core;
using Awesomium.Windows.Controls;
using BridgeBaronEngine;

namespace BridgeBaron.Models
{
    public class LibraryDeal
    {
        public LibraryFile libraryFile { get; set; }

        public int index { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool complete { get; set; }
        // Derived Values
        public string DisplayName { get; set; }
        public int DisplayIndex { get; set; }

        public LibraryDeal(LibraryFile libraryFile, int index, string name, string description, bool complete)
        {
            this.libraryFile = libraryFile;
            this.index = index;
            this.DisplayIndex = index + 1; // one based
            this.Name = name;
            // A null description, or one shorter than two characters, falls back to the deal's
            // name.
            if ((description == null) || (description.Length < 2))
                this.Description = name;
            else
                this.Description = description;
            this.complete = complete;
            // The newline and the padding put the description on an indented second line under the
            // name.
            this.DisplayName = name + "\n          " + description;
        }
    }
}
