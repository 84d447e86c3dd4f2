using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelSMS.Forms;
using ExcelSMS.Properties;
using ExcelSMS.Stubs;
using Xunit;

public class GroupSelectionTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates the file empty; the constructor writes the three groups into it.
    /// </summary>
    private readonly string dataFile = Path.GetTempFileName();
    private readonly SmsService service;
    private readonly frmGroupSelection dialog = new frmGroupSelection();

    public GroupSelectionTests()
    {
        File.WriteAllLines(dataFile, new[] { "Customers", "Dealers", "Staff" });
        // The service reads the data file on every request, so a test can rewrite it (Refresh) or
        // delete it (error answer) after this point.
        service = new SmsService(Settings.Default.ServiceUrl, dataFile);
        // With no saved names, showing the dialog asks the service unless a test saves names
        // first.
        Settings.Default.GroupNames = null;
    }

    public void Dispose()
    {
        dialog.Dispose();
        service.Dispose();
        // File.Delete does not throw when a test has already deleted the file.
        File.Delete(dataFile);
    }

    /// <summary>
    /// Runs the action, closing each message box it opens; returns their texts.
    /// </summary>
    private static List<string> MessageBoxes(Action action)
    {
        // Mono's message box form is internal, so its type and its private text field are reached
        // by name through reflection.
        Type boxType = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
        List<string> texts = new List<string>();
        using (Timer timer = new Timer { Interval = 50 })
        {
            // A Windows Forms timer ticks through the message loop that a modal MessageBox runs,
            // so it fires while action is blocked inside MessageBox.Show, every 50 ms.
            timer.Tick += delegate
            {
                // ToList copies the matches first, because closing a box changes
                // Application.OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType() == boxType).ToList())
                {
                    texts.Add((string)boxType.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            action();
        }
        return texts;
    }

    /// <summary>
    /// Single throws unless the dialog has exactly one CheckedListBox among its direct controls.
    /// </summary>
    private CheckedListBox List
    {
        get { return dialog.Controls.OfType<CheckedListBox>().Single(); }
    }

    private string[] Items
    {
        get { return List.Items.Cast<string>().ToArray(); }
    }

    private Button ButtonNamed(string text)
    {
        return dialog.Controls.OfType<Button>().Single(b => b.Text == text);
    }

    [Fact]
    public void Load_FetchesAndSavesGroupsWhenNoneAreSaved()
    {
        Assert.Empty(MessageBoxes(dialog.Show));

        Assert.Equal(new[] { "Customers", "Dealers", "Staff" }, Items);
        Assert.Equal(Items, Settings.Default.GroupNames.Cast<string>().ToArray());
    }

    [Fact]
    public void Load_ShowsSavedGroupsWithoutAskingTheService()
    {
        // With the listener closed, any request would fail with a message box, so an empty box
        // list shows that the saved names were used without a request.
        service.Dispose();
        Settings.Default.GroupNames = new StringCollection { "Saved" };

        Assert.Empty(MessageBoxes(dialog.Show));

        Assert.Equal(new[] { "Saved" }, Items);
    }

    [Fact]
    public void RefreshList_ReplacesTheGroupsWithTheServiceAnswer()
    {
        Settings.Default.GroupNames = new StringCollection { "Old" };
        dialog.Show();
        // The file is rewritten after Show, so the new items can only come from a second request
        // made by Refresh List.
        File.WriteAllLines(dataFile, new[] { "New1", "New2" });

        ButtonNamed("Refresh List").PerformClick();

        Assert.Equal(new[] { "New1", "New2" }, Items);
        Assert.Equal(Cursors.Default, dialog.Cursor);
    }

    [Fact]
    public void Send_ReturnsCheckedGroupsJoinedByCommas()
    {
        dialog.Show();
        List.SetItemChecked(0, true);
        // Items 0 and 2 are "Customers" and "Staff", giving the expected "Customers,Staff".
        List.SetItemChecked(2, true);

        ButtonNamed("OK").PerformClick();

        Assert.Equal("Customers,Staff", dialog.SelectedGroups);
        Assert.Equal(DialogResult.OK, dialog.DialogResult);
    }

    [Fact]
    public void Send_WithNoGroupChecked_SaysSoAndStaysOpen()
    {
        dialog.Show();

        List<string> boxes = MessageBoxes(ButtonNamed("OK").PerformClick);

        Assert.Equal(new[] { "No group is selected." }, boxes);
        // DialogResult None means the click did not close the dialog.
        Assert.Equal(DialogResult.None, dialog.DialogResult);
        Assert.Equal("", dialog.SelectedGroups);
    }

    [Fact]
    public void Load_WhenServiceIsDown_ShowsNoConnectionAndKeepsTheList()
    {
        service.Dispose();

        Assert.Equal(new[] { "No internet connection found" }, MessageBoxes(dialog.Show));

        Assert.Empty(Items);
        Assert.Null(Settings.Default.GroupNames);
    }

    [Fact]
    public void Load_WhenServiceFails_AsksToTryLater()
    {
        // Without the data file the service answers 500, which the dialog is expected to treat
        // differently from a failed connection.
        File.Delete(dataFile);

        Assert.Equal(new[] { "Error occured while retrieving groups. Please try after some time." }, MessageBoxes(dialog.Show));
    }
}
