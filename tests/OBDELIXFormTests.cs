using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.Extensions;
using ObroVik.Stubs;
using Xunit;

/// <summary>
/// A pane as a descendant would write it, recording what reaches the form's hooks.
/// </summary>
internal class TestPane : OBDELIXForm
{
    /// <summary>
    /// Counters for the Activated and Deactivate events and for the OBDELIX enter and leave hooks.
    /// </summary>
    internal int Activations, Deactivations, Enters, Leaves;
    internal IntPtr PostedW, PostedL;
    internal readonly TextBox First = new TextBox(), Second = new TextBox();

    internal TestPane()
    {
        // Mono's font metrics differ from the designer's; no autoscaling at first show.
        AutoScale = false;
        Controls.Add(First);
        Controls.Add(Second);
        Second.Top = 30;
        Activated += delegate { Activations++; };
        Deactivate += delegate { Deactivations++; };
        // Called after the child controls and event handlers are in place.
        Initialize();
    }

    internal override void OnOBDELIXEnter() { Enters++; }
    internal override void OnOBDELIXLeave() { Leaves++; }
    /// <summary>
    /// Keeps the last posted pair so a test can check that both values arrived unchanged.
    /// </summary>
    internal override void OnOBDELIXPostMessageReceived(IntPtr wParam, IntPtr lParam)
    {
        PostedW = wParam;
        PostedL = lParam;
    }
}

public class OBDELIXFormTests : IDisposable
{
    private readonly OfficeHost host = new OfficeHost();
    private readonly TestPane pane = new TestPane();
    private readonly IntPtr hostProc;

    public OBDELIXFormTests()
    {
        host.Show();
        // Processes the messages queued by Show before the test starts.
        Application.DoEvents();
        // Read before any pane is shown, so this is the document window's own procedure; later
        // tests expect it back after unhooking.
        hostProc = WindowsAPI.GetWindowLong(host.Document.Handle, WindowsAPI.GWL_WNDPROC);
    }

    public void Dispose()
    {
        pane.Dispose();
        host.Dispose();
    }

    private void Show(OBDELIXWindowLayout layout)
    {
        pane.Show(host.Property(layout, "Pane"));
    }

    private IntPtr Command(IntPtr handle, ObdelixCommand command, IntPtr lParam)
    {
        // The command number travels in wParam and its argument in lParam.
        return WindowsAPI.SendMessage(handle, (int)SubclassMessages.msgObdelixCommand, (IntPtr)(int)command, lParam);
    }

    private static Rectangle Rect(WindowsAPI.WINDOWPOS pos)
    {
        return new Rectangle(pos.x, pos.y, pos.cx, pos.cy);
    }

    // Host client 640x480, pane 292x266, splitter 4, header 20.
    [Theory]
    [InlineData(1, 0, 20, 292, 460, 296, 0, 344, 480)]
    [InlineData(2, 348, 20, 292, 460, 0, 0, 344, 480)]
    [InlineData(3, 0, 20, 640, 246, 0, 270, 640, 210)]
    [InlineData(4, 0, 234, 640, 246, 0, 0, 640, 210)]
    [InlineData(0, 0, 20, 640, 460, 0, 0, 0, 480)]
    [InlineData(5, 0, 20, 640, 460, 0, 0, 640, 480)]
    public void Show_EmbedsTheFormAndShrinksTheHost(int layoutNumber, int fx, int fy, int fw, int fh, int hx, int hy, int hw, int hh)
    {
        // Worked rows, with header 20 and splitter 4: for layout 1 the pane sits at y 20 and is
        // 480-20 = 460 high, and the document starts at 292+4 = 296 and is 640-296 = 344 wide. For
        // layout 4 the pane is 266-20 = 246 high at y 480-246 = 234, and the document keeps
        // 480-266-4 = 210. Layout 0 leaves the document 0 wide; layout 5 leaves it whole.
        OBDELIXWindowLayout layout = (OBDELIXWindowLayout)layoutNumber;
        Show(layout);

        Assert.True(pane.Injected && pane.Visible);
        // The pane's new procedure is now the head of the document window's chain.
        Assert.Equal(pane.appWindow.NewWindowProcPointer, WindowsAPI.GetWindowLong(host.Document.Handle, WindowsAPI.GWL_WNDPROC));
        Assert.Equal(new Rectangle(fx, fy, fw, fh), pane.Bounds);
        Assert.Equal(Rect(pane.ScreenPos), pane.Bounds);
        Assert.Equal(new Rectangle(hx, hy, hw, hh), host.Document.Bounds);
        Assert.True(pane.ContainerForm.Pane.Visible);
        Assert.Equal(layout != OBDELIXWindowLayout.Client && layout != OBDELIXWindowLayout.Dialog, pane.Splitter.Visible);
        // Show is expected to raise Activated exactly once.
        Assert.Equal(1, pane.Activations);
    }

    [Fact]
    public void Hide_UnembedsAndGivesTheHostItsProcedureBack()
    {
        Show(OBDELIXWindowLayout.Left);

        pane.Hide();

        Assert.False(pane.Injected || pane.Visible);
        // Hide must unhook and return the recorded procedure, and also restore the full client
        // rectangle and empty the host's form list.
        Assert.Equal(hostProc, WindowsAPI.GetWindowLong(host.Document.Handle, WindowsAPI.GWL_WNDPROC));
        Assert.Equal(new Rectangle(0, 0, 640, 480), host.Document.Bounds);
        Assert.Empty(host.Document.Forms);
        Assert.False(pane.Splitter.Visible || pane.ContainerForm.Pane.Visible);
        Assert.Equal(1, pane.Deactivations);
    }

    [Fact]
    public void HideOfTopAndShowOnTop_KeepTheHook()
    {
        Show(OBDELIXWindowLayout.Left);

        // HideOfTop hides the window but leaves the form injected and hooked.
        pane.HideOfTop();
        Assert.False(WindowsAPI.IsWindowVisible(pane.Handle));
        Assert.True(pane.Injected && pane.Visible);
        Assert.Equal(1, pane.Deactivations);

        pane.ShowOnTop();
        Assert.True(WindowsAPI.IsWindowVisible(pane.Handle));
        Assert.Equal(2, pane.Activations);
        // The document returns to the Left-layout position: 292+4 = 296, with width 344.
        Assert.Equal(new Rectangle(296, 0, 344, 480), host.Document.Bounds);
    }

    [Fact]
    public void SetFormRegionState_CollapsesToTheSplitterAndRestores()
    {
        Show(OBDELIXWindowLayout.Left);

        // The first call collapses the form to its splitter; the second call restores it.
        pane.SetFormRegionState();
        Assert.Equal(ObdelixRegionState.ssMinimize, pane.FormRegion.State);
        Assert.False(WindowsAPI.IsWindowVisible(pane.Handle));
        Assert.True(pane.Splitter.Visible);
        Assert.Equal(new Rectangle(8, 0, 632, 480), host.Document.Bounds);

        pane.SetFormRegionState();
        Assert.Equal(ObdelixRegionState.ssNormal, pane.FormRegion.State);
        Assert.True(WindowsAPI.IsWindowVisible(pane.Handle));
        Assert.Equal(new Rectangle(296, 0, 344, 480), host.Document.Bounds);
    }

    [Fact]
    public void Activate_RestoresACollapsedFormAndEventsAlternate()
    {
        Show(OBDELIXWindowLayout.Left);
        pane.SetFormRegionState();

        // Activating a collapsed pane is expected to restore it.
        pane.Activate();

        Assert.Equal(ObdelixRegionState.ssNormal, pane.FormRegion.State);
        Assert.True(pane.Active);
        Assert.Equal(new[] { 2, 1 }, new[] { pane.Activations, pane.Deactivations });
        Assert.Equal(IntPtr.Zero, WindowsAPI.LockedWindow);
    }

    [Fact]
    public void HostCommands_ReachTheForm()
    {
        Show(OBDELIXWindowLayout.Left);

        Command(pane.Handle, ObdelixCommand.obdelixFormFocused, (IntPtr)1);
        // A second "focused" command with lParam 1 must not count another enter; lParam 0 counts
        // one leave.
        Command(pane.Handle, ObdelixCommand.obdelixFormFocused, (IntPtr)1);
        Command(pane.Handle, ObdelixCommand.obdelixFormFocused, IntPtr.Zero);
        Assert.Equal(new[] { 1, 1 }, new[] { pane.Enters, pane.Leaves });

        pane.OBDELIXPostMessage((IntPtr)5, (IntPtr)7);
        Assert.Equal(new[] { (IntPtr)5, (IntPtr)7 }, new[] { pane.PostedW, pane.PostedL });

        Command(pane.Handle, ObdelixCommand.obdelixSetFocus, pane.First.Handle);
        // The key message is copied into unmanaged memory because the command reads it through
        // lParam.
        Message tab = Message.Create(pane.First.Handle, 0x0100, (IntPtr)(int)Keys.Tab, IntPtr.Zero);
        IntPtr key = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Message)));
        Marshal.StructureToPtr(tab, key, false);
        // 77 is the answer the test expects when the key is handled.
        Assert.Equal((IntPtr)77, Command(pane.Handle, ObdelixCommand.obdelixEmulateKey, key));
        Marshal.FreeHGlobal(key);

        Command(pane.Handle, ObdelixCommand.obdelixHideForm, IntPtr.Zero);
        // The hide command unembeds the form just as Hide does.
        Assert.False(pane.Visible || pane.Injected);
    }

    [Fact]
    public void NonClientArea_KeepsTheBorderAndFollowsThemeChanges()
    {
        Show(OBDELIXWindowLayout.Left);

        // The client area is two pixels smaller in each direction than the form, one per border
        // side.
        Assert.Equal(new Size(pane.Width - 2, pane.Height - 2), pane.ClientSize);
        WindowsAPI.SendMessage(pane.Handle, WindowsAPI.WM_NCPAINT, (IntPtr)1, IntPtr.Zero);
        // ThemedColor is cleared so the assert can only pass if WM_THEMECHANGED sets it again.
        pane.fTheme.ThemedColor = Color.Empty;
        WindowsAPI.SendMessage(pane.Handle, WindowsAPI.WM_THEMECHANGED, IntPtr.Zero, IntPtr.Zero);
        Assert.Equal(ProfessionalColors.ToolStripBorder, pane.fTheme.ThemedColor);
    }

    [Fact]
    public void CreateInstanceForClientLayout_ReturnsAWorkingServiceForm()
    {
        using (OBDELIXForm service = OBDELIXForm.CreateInstanceForClientLayout())
        {
            // The property asks for Left, yet the form reports Client and the document keeps
            // everything below the 20-pixel header.
            service.Show(host.Property(OBDELIXWindowLayout.Left, "Service"));

            Assert.IsType<OBDELIXOlServiceForm>(service);
            Assert.Equal(OBDELIXWindowLayout.Client, service.ObdelixLayout);
            Assert.True(service.Injected);
            Assert.Equal((IntPtr)77, WindowsAPI.SendMessage(service.Handle, (int)SubclassMessages.msgExistServiceForm, IntPtr.Zero, IntPtr.Zero));
            Assert.Equal(new Rectangle(0, 20, 640, 460), host.Document.Bounds);

            service.Hide();
            Assert.Equal(hostProc, WindowsAPI.GetWindowLong(host.Document.Handle, WindowsAPI.GWL_WNDPROC));
        }
        // The test expects a zero answer from the unembedded pane after the service form is
        // disposed.
        Assert.Equal(IntPtr.Zero, WindowsAPI.SendMessage(pane.Handle, (int)SubclassMessages.msgExistServiceForm, IntPtr.Zero, IntPtr.Zero));
    }

    [Fact]
    public void RecalcScreenPosition_KeepsTenPixelsOfHostAndFoldsSplitterDrags()
    {
        pane.Width = 900;
        // A requested width of 900 exceeds the 640 client, so the document is pushed to x 630 and
        // keeps only 10 pixels.
        Show(OBDELIXWindowLayout.Left);
        Assert.Equal(new Rectangle(630, 0, 10, 480), host.Document.Bounds);

        // The clamp leaves the requested width alone; a drag starts from it.
        pane.Splitter.Drag(-330, 0);
        // 900-330 = 570; the document then starts at 570+4 = 574 and is 640-574 = 66 wide.
        Assert.Equal(570, pane.UserWidth);
        Assert.Equal(new Rectangle(574, 0, 66, 480), host.Document.Bounds);
        // DeltaX is reset to 0 once the drag has been applied.
        Assert.Equal(0, pane.Splitter.DeltaX);

        // Dragged past the host's left edge, form and splitter keep 10 pixels.
        pane.Splitter.Drag(-900, 0);
        // 570-900 is negative, so the width is clamped to 6; form plus splitter, 6+4 = 10, leaves
        // the document at x 10.
        Assert.Equal(6, pane.UserWidth);
        Assert.Equal(new Rectangle(10, 0, 630, 480), host.Document.Bounds);
    }

    [Fact]
    public void RecalcScreenPosition_FrameChangedPassLeavesTheHostWhereItIs()
    {
        Show(OBDELIXWindowLayout.Left);
        Rectangle before = host.Document.Bounds;

        WindowsAPI.SetWindowPos(host.Document.Handle, IntPtr.Zero, 0, 0, 0, 0,
            WindowsAPI.SWP_NOMOVE | WindowsAPI.SWP_NOSIZE | WindowsAPI.SWP_FRAMECHANGED);

        Assert.Equal(before, host.Document.Bounds);
        Assert.Equal(new Rectangle(0, 20, 292, 460), pane.Bounds);
    }

    [Fact]
    public void SetBounds_WhileEmbedded_ResizesOnlyWithoutSplitter()
    {
        AppWindowProperty property = host.Property(OBDELIXWindowLayout.Left, "Pane");
        pane.Show(property);
        // The property from Property has Splitter 1, and a width set on an embedded form with a
        // splitter is expected to be ignored.
        pane.Width = 100;
        Assert.Equal(292, pane.Width);
        pane.Hide();

        property.Splitter = 0;
        pane.Show(property);
        pane.Width = 100;
        Assert.Equal(100, pane.UserWidth);
        // With no splitter, the document starts exactly at the width of 100 and is 640-100 = 540
        // wide.
        Assert.Equal(new Rectangle(100, 0, 540, 480), host.Document.Bounds);
    }

    [Fact]
    public void Show_WhenTheHostRefusesTheForm_DoesNotHook()
    {
        ObdelixFormParam registered = new ObdelixFormParam();
        registered.FormHandle = pane.Handle;
        // Registering the handle first makes the host answer the duplicate add with 77, which the
        // test expects the form to treat as a refusal.
        host.Document.Forms.Add(registered);

        Show(OBDELIXWindowLayout.Left);

        Assert.False(pane.Injected);
        Assert.Equal(hostProc, WindowsAPI.GetWindowLong(host.Document.Handle, WindowsAPI.GWL_WNDPROC));
        Assert.Equal(new Rectangle(0, 0, 640, 480), host.Document.Bounds);
    }

    [Fact]
    public void Show_TakesTheRegionTheHostKeeps()
    {
        ObdelixRegionParam region = new ObdelixRegionParam();
        region.State = ObdelixRegionState.ssMinimize;
        region.Size = 150;
        // The host keeps a collapsed region of size 150 for the Left layout, which Show is
        // expected to adopt.
        host.Document.Regions[OBDELIXWindowLayout.Left] = region;

        Show(OBDELIXWindowLayout.Left);

        Assert.Equal(150, pane.UserWidth);
        Assert.False(WindowsAPI.IsWindowVisible(pane.Handle));
        Assert.Equal(new Rectangle(8, 0, 632, 480), host.Document.Bounds);
    }

    [Fact]
    public void Hide_OfAnInnerForm_RelinksTheChain()
    {
        using (TestPane bottom = new TestPane())
        {
            Show(OBDELIXWindowLayout.Left);
            bottom.Show(host.Property(OBDELIXWindowLayout.Bottom, "Bottom"));
            // Bottom hooked in after pane, so the procedure it chains to is pane's.
            Assert.Equal(pane.appWindow.NewWindowProcPointer, bottom.appWindow.OldWindowProc);

            pane.Hide();

            // Hiding the inner pane relinks bottom directly to the host's procedure, and the
            // document keeps bottom at the head of the chain.
            Assert.Equal(hostProc, bottom.appWindow.OldWindowProc);
            Assert.Equal(bottom.appWindow.NewWindowProcPointer, WindowsAPI.GetWindowLong(host.Document.Handle, WindowsAPI.GWL_WNDPROC));
            // Only the Bottom layout remains, so the document keeps 480-266-4 = 210, as in the
            // theory row for layout 4.
            Assert.Equal(new Rectangle(0, 0, 640, 210), host.Document.Bounds);
        }
    }
}
