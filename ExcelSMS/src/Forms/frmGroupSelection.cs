/*
 * A dialog lets the user tick one or more group names and returns them as a single comma-joined
 * string. When it loads, it fills the list from the GroupNames stored in application settings. If
 * none are stored, it fetches them from the server. The Refresh List button fetches them again,
 * replaces both the list and the stored setting, and saves. Pressing OK builds SelectedGroups from
 * the ticked items and sets DialogResult so the caller can read the result after the dialog
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;


namespace ExcelSMS.Forms
{
    /// <summary>
    /// Displays list of Groups.
    /// </summary>
    public partial class frmGroupSelection : Form
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public frmGroupSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor having collection of group(s).
        /// </summary>
        /// <param name="groupNames">Group Names</param>
        public frmGroupSelection(string groupNames)
        {
            InitializeComponent();
            _groupNames = groupNames;
        }

        /// <summary>
        /// Set only when OK is pressed. If nothing is ticked it stays empty; otherwise it holds the
        /// ticked names in list order, for example "A,B".
        /// </summary>
        public string SelectedGroups;
        String _groupNames;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on loading of the form. Local Group names will be loaded.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void frmGroupSelection_Load(object sender, EventArgs e)
        {
            // Stored names are preferred, so the server is contacted on load only when the setting
            // is null or has no entries.
            StringCollection strGroupNames = ExcelSMS.Properties.Settings.Default.GroupNames;
            if (strGroupNames == null || strGroupNames.Count == 0)
            {
                GetGroupNames();
            }
            else
            {
                foreach (string grp in strGroupNames)
                {
                    checkedListBox1.Items.Add(grp);
                }
            }

        }

        /// <summary>
        /// Button click event - collects the selected group(s).
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnSend_Click(object sender, EventArgs e)
        {
            SelectedGroups = string.Empty;
            if (checkedListBox1.CheckedItems.Count == 0)
            {
                MessageBox.Show("No group is selected.");
            }
            else
            {
                // Names are joined with commas and no trailing separator. A group name that itself
                // contains a comma would therefore look like two names to anyone who splits the
                // result.
                for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
                {
                    if (i == 0)
                        SelectedGroups = checkedListBox1.CheckedItems[i].ToString();
                    else
                        SelectedGroups = SelectedGroups + "," + checkedListBox1.CheckedItems[i].ToString();
                }
                // Setting DialogResult closes a modal dialog. With nothing ticked it is left
                // unset, so the form stays open after the message.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// EventHandler for "Refresh List" button click.
        /// Updates the Groups (Latest Groups).
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnRefreshList_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is reset on both the normal path and the exception path, so it
                // is not left showing.
                this.Cursor = Cursors.WaitCursor;
                GetGroupNames();
                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Updates Group names to local settings.
        /// </summary>
        /// <returns>bool - Successful/Not</returns>
        private bool GetGroupNames()
        {
            try
            {
                string strGroup = Server.GetGroupNames();
                // The server reply is compared with this exact message. Any other reply is treated
                // as group data.
                if (strGroup == "No internet connection found")
                {
                    MessageBox.Show(strGroup);
                    return false;
                }
                string[] strGroups = strGroup.Split(new string[] { "<br>" }, StringSplitOptions.RemoveEmptyEntries);
                
                StringCollection strCollection = new StringCollection();
                // The list and the setting are replaced only when the reply splits into more than
                // one non-empty entry. Otherwise both are left as they were. The first entry is
                // always skipped, so "X<br>A<br>B" loads A and B.
                if (strGroups.Length > 1)
                {
                    checkedListBox1.Items.Clear();
                    for (int i = 1; i < strGroups.Length; i++)
                    {
                        strCollection.Add(strGroups[i]);
                        checkedListBox1.Items.Add(strGroups[i]);
                    }
                    // Saving keeps the fetched names for later sessions, which the Load handler
                    // then reads instead of contacting the server.
                    ExcelSMS.Properties.Settings.Default.GroupNames = strCollection;
                    ExcelSMS.Properties.Settings.Default.Save();
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                // Any failure from the server call or from saving shows this message and returns
                // false.
                MessageBox.Show("Error occured while retrieving groups. Please try after some time.");
                return false;
            }
        }
    }
}
