using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.Extensions
{
  /// <summary>
  /// The bar between a side pane and the host. Dragging it sets DeltaX or DeltaY for one
  /// refresh, which RecalcScreenPosition folds into the pane's size; a double click collapses
  /// or restores the pane. Without a splitter style both depths are 0 and the bar never shows.
  /// </summary>
  internal class ObdelixSplitter : IDisposable
  {
    internal const int NormalDepth = 4;
    internal const int CollapsedDepth = 8;

    internal struct SplitterDepth
    {
      public int Normal;
      public int Collapsed;
    }

    internal int DeltaX;
    internal int DeltaY;
    private OBDELIXForm fForm;
    private Control fBar;
    private Point fDownPoint;

    internal ObdelixSplitter(OBDELIXForm form)
    {
      fForm = form;
    }

    internal SplitterDepth Depth
    {
      get
      {
        SplitterDepth depth = new SplitterDepth();
        if (fForm.fSplitterStyle != 0)
        {
          depth.Normal = NormalDepth;
          depth.Collapsed = CollapsedDepth;
        }
        return depth;
      }
    }

    internal bool Visible
    {
      get { return fBar != null && fBar.Visible; }
    }

    internal void Initialize(int hostVersion, int itemType, IntPtr hostHandle)
    {
      if (fBar == null)
      {
        fBar = new Control();
        fBar.Visible = false;
        fBar.MouseDown += new MouseEventHandler(BarMouseDown);
        fBar.MouseUp += new MouseEventHandler(BarMouseUp);
        fBar.MouseDoubleClick += new MouseEventHandler(BarMouseDoubleClick);
      }
      fBar.BackColor = hostVersion >= 12 ? ProfessionalColors.SeparatorDark : SystemColors.ControlDark;
      fBar.Cursor = IsVertical() ? Cursors.HSplit : Cursors.VSplit;
    }

    internal void Show()
    {
      if (fBar == null || Depth.Normal == 0 || !IsSide())
        return;
      WindowsAPI.SetParent(fBar.Handle, fForm.appWindow.Parent);
      Place();
      fBar.Visible = true;
    }

    internal void Hide()
    {
      if (fBar != null)
        fBar.Visible = false;
    }

    /// <summary>
    /// Lays the bar along the edge of the host's rectangle that faces the form, as thick as
    /// the depth of the current state.
    /// </summary>
    internal void Place()
    {
      if (fBar == null || Depth.Normal == 0 || !IsSide())
        return;
      int depth = fForm.FormRegion.State == ObdelixRegionState.ssMinimize ? Depth.Collapsed : Depth.Normal;
      WindowsAPI.WINDOWPOS host = fForm.appWindow.ScreenPos;
      Rectangle bar;
      switch (fForm.ObdelixLayout)
      {
        case OBDELIXWindowLayout.Left:
          bar = new Rectangle(host.x - depth, host.y, depth, host.cy);
          break;
        case OBDELIXWindowLayout.Right:
          bar = new Rectangle(host.x + host.cx, host.y, depth, host.cy);
          break;
        case OBDELIXWindowLayout.Top:
          bar = new Rectangle(host.x, host.y - depth, host.cx, depth);
          break;
        default:
          bar = new Rectangle(host.x, host.y + host.cy, host.cx, depth);
          break;
      }
      WindowsAPI.SetWindowPos(fBar.Handle, IntPtr.Zero, bar.X, bar.Y, bar.Width, bar.Height,
        WindowsAPI.SWP_NOZORDER | WindowsAPI.SWP_NOACTIVATE);
    }

    /// <summary>
    /// Applies a drag of dx, dy pixels: one refresh with the delta set, then the delta is
    /// cleared.
    /// </summary>
    internal void Drag(int dx, int dy)
    {
      if (IsVertical())
        DeltaY = dy;
      else
        DeltaX = dx;
      try
      {
        fForm.appWindow.ObdelixRefresh();
      }
      finally
      {
        DeltaX = 0;
        DeltaY = 0;
      }
    }

    private bool IsSide()
    {
      return fForm.ObdelixLayout != OBDELIXWindowLayout.Client && fForm.ObdelixLayout != OBDELIXWindowLayout.Dialog;
    }

    private bool IsVertical()
    {
      return fForm.ObdelixLayout == OBDELIXWindowLayout.Top || fForm.ObdelixLayout == OBDELIXWindowLayout.Bottom;
    }

    private void BarMouseDown(object sender, MouseEventArgs e)
    {
      fDownPoint = Control.MousePosition;
    }

    private void BarMouseUp(object sender, MouseEventArgs e)
    {
      if (fForm.FormRegion.State != ObdelixRegionState.ssMinimize)
        Drag(Control.MousePosition.X - fDownPoint.X, Control.MousePosition.Y - fDownPoint.Y);
    }

    private void BarMouseDoubleClick(object sender, MouseEventArgs e)
    {
      fForm.SetFormRegionState();
    }

    public void Dispose()
    {
      if (fBar != null)
      {
        fBar.Dispose();
        fBar = null;
      }
    }
  }
}
