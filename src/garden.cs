/*
 * Finds an installed Chrome or Edge, copies the page embedded in the program into a per-user
 * folder, and opens it in that browser as a standalone app window; any exception is shown in a
 * message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

class Garden
{
    [STAThread]
    static void Main()
    {
        try
        {
            string[] candidates =
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Google\\Chrome\\Application\\chrome.exe"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Microsoft\\Edge\\Application\\msedge.exe"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Microsoft\\Edge\\Application\\msedge.exe"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Google\\Chrome\\Application\\chrome.exe")
            };

            // Array.Find returns the first existing path in list order, so 64-bit Chrome is
            // preferred over Edge; null means none was found.
            string browser = Array.Find(candidates, File.Exists);
            if (browser == null)
            {
                MessageBox.Show("Please install Microsoft Edge or Google Chrome, then open Alphabet Garden again.", "Alphabet Garden");
                return;
            }

            string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AlphabetGarden");
            Directory.CreateDirectory(appData);
            string html = Path.Combine(appData, "index.html");

            // File.Create overwrites index.html, so each run refreshes the page from the embedded
            // copy.
            using (Stream source = Assembly.GetExecutingAssembly().GetManifestResourceStream("Garden.html"))
            using (Stream target = File.Create(html))
                source.CopyTo(target);

            // The separate profile folder keeps the app apart from the user's usual browsing data;
            // --app opens the page without tabs or address bar, and the autoplay flag lets it play
            // sound before any click.
            var startInfo = new ProcessStartInfo(
                browser,
                "--user-data-dir=\"" + Path.Combine(appData, "profile") + "\" --no-first-run --no-default-browser-check --autoplay-policy=no-user-gesture-required --app=\"" + new Uri(html).AbsoluteUri + "\"");
            startInfo.UseShellExecute = true;
            Process.Start(startInfo);
        }
        catch (Exception error)
        {
            MessageBox.Show(error.Message, "Alphabet Garden");
        }
    }
}
