/*
 * Describes one library file on disk by its name, lower-cased extension, last-write date and
 * whether it is a .ppl file. It also loads the file's deals through a PPLWrapper into an
 * observable list. The constructor reads only file metadata. Deals stays empty until
 * loadDealsFromEngine runs, and that call replaces both the wrapper and the collection.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using BridgeBaronEngine;

namespace BridgeBaron.Models
{
    public class LibraryFile : BaseModel
    {
        public String Name { get; private set; }
        public String FileExtension { get; private set; }
        public String FileDate { get; private set; }
        public String FilePath { get; private set; }
        public ObservableCollection<LibraryDeal> Deals = new ObservableCollection<LibraryDeal>();
        public bool isPPL { get;  private set; }

        public PPLWrapper engineDL;

        public LibraryFile(String filePath)
        {
            this.FilePath = filePath;
            this.Name = Path.GetFileName(this.FilePath);
            // Lower-casing lets the .ppl test below match any casing, such as DEALS.PPL.
            this.FileExtension = Path.GetExtension(this.FilePath).ToLower();
            this.FileDate = File.GetLastWriteTime(this.FilePath).ToShortDateString();
            if (File.GetLastWriteTime(this.FilePath) < Convert.ToDateTime("01/01/1971")) // created when clock not set yet
                this.FileDate = DateTime.Now.ToShortDateString();
            this.isPPL = (this.FileExtension == ".ppl");
        }

        public void loadDealsFromEngine(bool forceReload)
        {
            // Without forceReload, this returns only when a wrapper already exists and reports
            // zero or fewer deals. A null wrapper, or one that has deals, still reloads.
            if (!forceReload)
                if (engineDL != null)
                    if (engineDL.numberOfDeals <= 0)
                        return;

            // A new collection is assigned rather than the old one cleared, so anything still
            // holding the previous Deals instance keeps the old list.
            Deals = new ObservableCollection<LibraryDeal>();
            engineDL = new PPLWrapper(this.FilePath, this.isPPL);

            int counter = engineDL.numberOfDeals;
            for (int index = 0; index < counter; index++)
            {
                try
                {
                    // A deal whose title or description lookup throws is skipped. Each LibraryDeal
                    // keeps its engine index, which can then differ from its position in Deals.
                    Deals.Add(new LibraryDeal(this, index, engineDL.titleFor(index), engineDL.descriptionFor(index), false));
                }
                catch (Exception ex) 
                {
                } 
            }
        }
    }
}
