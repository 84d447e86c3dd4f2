using System;
using System.Windows.Forms;
using ExcelSMS.Forms;

namespace ExcelSMS.Example
{
    internal static class Program
    {
        /// <summary>
        /// Opens the group selection dialog and prints the groups selected when it closes.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            using (frmGroupSelection dialog = new frmGroupSelection())
            {
                dialog.ShowDialog();
                Console.WriteLine("Selected groups: " + dialog.SelectedGroups);
            }
        }
    }
}
