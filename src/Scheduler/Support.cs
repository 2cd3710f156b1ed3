/*
 * Fetches the latest released version as plain text from a fixed web endpoint and compares it with
 * the running application's product version. If the fetched version is newer, a message box
 * announces it. Any failure while downloading or parsing ends in a single generic error box.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net;

namespace Scheduler
{
    public static class Support
    {
        private static string updateUrl = "http://www.elrefen.example/radio-workstation/scheduler-version.php";

        /// <summary>
        /// ShowAnyInfo only controls whether the up-to-date case is reported; a newer version and
        /// an error are shown either way.
        /// </summary>
        public static void CheckForUpdate(bool ShowAnyInfo = false)
        {
            try
            {
                WebClient wc = new WebClient();
                wc.Encoding = System.Text.Encoding.UTF8;

                string newVer;
                using (wc)
                using (System.IO.Stream response = wc.OpenRead(updateUrl))
                using (System.IO.StreamReader reader = new System.IO.StreamReader(response))
                {
                    newVer = reader.ReadToEnd();
                }

                // An empty reply counts as nothing to report and exits silently, with no message.
                if (newVer == "") return;

                Version currentVer = new Version(Application.ProductVersion);
                // Trim strips surrounding whitespace and newlines from the reply; text that is not
                // a dotted version throws and lands in the catch.
                Version newVersion = new Version(newVer.Trim());

                // Version compares numeric components, so 1.10 counts as newer than 1.9.
                if (newVersion.CompareTo(currentVer) > 0)
                {
                    MessageBox.Show("New version " + newVersion.ToString() + Environment.NewLine + "Open www.elrefen.example/radio-workstation/download for more information.");
                }
                else
                {
                    if (ShowAnyInfo == true) MessageBox.Show("No new versions is available at this time.");
                }
            }
            catch
            {
                MessageBox.Show("Error checking update.");
            }
        }
    }
}
