/*
 * Sets up the application's folders at startup, then shows a splash window while the remaining
 * setup runs. Custom convention files are copied from an older folder only when the new folder is
 * first created. The data setup, the Calls and CardDeck instances and the main window all run in a
 * continuation on the UI synchronization context.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using BridgeBaron;
using BridgeBaron.GUI;
using BridgeBaron.Helpers;
using BridgeBaron.Models;

namespace BridgeBaron
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            if (!Directory.Exists(FileHelper.TournamentSavesDataPath))
            {
                Directory.CreateDirectory(FileHelper.TournamentSavesDataPath);
            }
            if (!Directory.Exists(FileHelper.DataPath))
            {
                Directory.CreateDirectory(FileHelper.DataPath);
            }
            if (!Directory.Exists(FileHelper.UserDataPath))
            {
                Directory.CreateDirectory(FileHelper.UserDataPath);
            }
            if (!Directory.Exists(FileHelper.BridgeBaronDocuments))
            {
                Directory.CreateDirectory(FileHelper.BridgeBaronDocuments);
            }

            // migrating custom convention files to a new folder for a more clean install directory in Documents
            try
            {
                // The copy runs only when the destination folder is missing, so it happens once.
                // With overwrite false, a file name that already exists makes File.Copy throw,
                // which stops the remaining copies and falls into the catch.
                if (!Directory.Exists(FileHelper.CustomConventionPath))
                {
                    Directory.CreateDirectory(FileHelper.CustomConventionPath);
                    if (Directory.Exists(FileHelper.CustomConventionPathMove))
                    { 
                        var dirfiles = Directory.GetFiles(FileHelper.CustomConventionPathMove); 
                        foreach (var file in dirfiles)
                        {
                            File.Copy(file,
                                      Path.Combine(FileHelper.CustomConventionPath, Path.GetFileName(file)), false);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // make sure the folder exists so we can continue
                if (!Directory.Exists(FileHelper.CustomConventionPath))
                {
                    Directory.CreateDirectory(FileHelper.CustomConventionPath);
                }
            }
            
            if (!Directory.Exists(FileHelper.DataFilesPath))
            {
                Directory.CreateDirectory(FileHelper.DataFilesPath);
            }
            
            SplashWindow splashScreen = new SplashWindow();
            splashScreen.Show();

            // The task body is empty. It exists only so its continuation can be scheduled on the
            // UI context captured here, because MainWindow must be created on the UI thread.
            Task task = new Task(() =>
            {
            });

            task.ContinueWith(t =>
            {
                FileHelper.CheckAffilaite();
                FileHelper.unpackDataFiles();

                // Both Instance properties are read before MainWindow is constructed. The returned
                // values are not used.
                var c = Calls.Instance;
                var cd = CardDeck.Instance;

                MainWindow m = new MainWindow();
                // Closing the splash on Loaded rather than right after Show avoids a moment with
                // no window on screen.
                m.Loaded += (sender, args) => splashScreen.Close();
                m.Show();
            }, TaskScheduler.FromCurrentSynchronizationContext());

            // Nothing after the splash runs until the task is started.
            task.Start();
        }
    }
}
