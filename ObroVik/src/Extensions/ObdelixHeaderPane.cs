/*
 * Keeps a header strip above the embedded form. Initialize creates a hidden control once and sets
 * its colour; methods called before that do nothing, because the control is still null. Show puts
 * the strip in the host window's parent, places it and makes it visible. Place is called again
 * from the host's window procedure on every move. Painting draws the form's Text and, when
 * CloseButtonOnHeader is set, an "x" whose click hides the form through HideByManager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.Extensions
{
  /// <summary>
  /// The header strip above a container's form: the caption, and a close button when the host
  /// asked for one, which hides the form.
  /// </summary>
  internal class ObdelixHeaderPane : IDisposable
  {
    /// <summary>
    /// Pixel height of the strip; Place and CloseButton both use it, so the close box is a square
    /// of this size.
    /// </summary>
    internal int HeaderHeight = 20;
    private OBDELIXForm fForm;
    private Control fBar;

    internal ObdelixHeaderPane(OBDELIXForm form)
    {
      fForm = form;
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
        fBar.Paint += new PaintEventHandler(BarPaint);
        fBar.MouseClick += new MouseEventHandler(BarMouseClick);
      }
      // Host version 12 and above gets the ToolStrip colour, lower versions SystemColors.Control;
      // calling Initialize again only refreshes this colour.
      fBar.BackColor = hostVersion >= 12 ? ProfessionalColors.ToolStripGradientMiddle : SystemColors.Control;
    }

    internal void Show()
    {
      if (fBar == null)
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

    internal void Invalidate()
    {
      if (fBar != null)
        fBar.Invalidate();
    }

    /// <summary>
    /// Puts the header on the HeaderHeight pixels above the form's rectangle.
    /// </summary>
    internal void Place()
    {
      if (fBar == null)
        return;
      WindowsAPI.WINDOWPOS pos = fForm.ScreenPos;
      // The strip takes the form's width and sits just above it: a form at y=100 gives a strip
      // from y=80 to y=100.
      WindowsAPI.SetWindowPos(fBar.Handle, IntPtr.Zero, pos.x, pos.y - HeaderHeight, pos.cx, HeaderHeight,
        WindowsAPI.SWP_NOZORDER | WindowsAPI.SWP_NOACTIVATE);
    }

    private Rectangle CloseButton
    {
      // Right-most square of the strip: with width 200, x runs from 180 to 200.
      get { return new Rectangle(fBar.Width - HeaderHeight, 0, HeaderHeight, HeaderHeight); }
    }

    private void BarPaint(object sender, PaintEventArgs e)
    {
      TextRenderer.DrawText(e.Graphics, fForm.Text, fForm.Font, new Rectangle(4, 0, fBar.Width - 4, HeaderHeight),
        SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
      if (fForm.CloseButtonOnHeader)
        TextRenderer.DrawText(e.Graphics, "x", fForm.Font, CloseButton, SystemColors.ControlText,
          TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
    }

    private void BarMouseClick(object sender, MouseEventArgs e)
    {
      if (fForm.CloseButtonOnHeader && CloseButton.Contains(e.Location))
        fForm.HideByManager();
    }

    public void Dispose()
    {
      if (fBar != null)
      {
        fBar.Dispose();
        // Setting the field to null turns later Show, Place and Invalidate calls into no-ops.
        fBar = null;
      }
    }
  }
}
