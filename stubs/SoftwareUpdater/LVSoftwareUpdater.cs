// Stand-in for the software updater client library (RaltaLia.SoftwareUpdaterClient) and its update
// server, another product outside this repository: it knows of no newer version.
using System.Diagnostics;
using System.Windows.Forms;

namespace RaltaLia.SoftwareUpdaterClient
{
    public static class LVSoftwareUpdater
    {
        /// <summary>
        /// Checks for a newer version of the product; interactive, the answer is shown (in a
        /// message box when the program has a window open), otherwise only traced.
        /// </summary>
        public static void CheckForUpdate(bool interactive, string product, string version)
        {
            string answer = product + " " + version + ": no update available.";
            Trace.WriteLine("LVSoftwareUpdater: " + answer);
            if (interactive && Application.OpenForms.Count > 0)
                MessageBox.Show(answer, product);
        }
    }
}
