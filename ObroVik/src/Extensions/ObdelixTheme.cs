using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ObroVik.Extensions
{
  /// <summary>
  /// Frame colours of the host, read again on ObdelixRefresh, and the frame painted in the
  /// form's nonclient area. Without visual styles the themed frame takes the Office-style
  /// border colour of ProfessionalColors.
  /// </summary>
  internal class ObdelixTheme : IDisposable
  {
    internal Color SimpleColor;
    internal Color ThemedColor;

    internal void Initialize(int hostVersion, int itemType, IntPtr hostHandle)
    {
      ObdelixRefresh();
    }

    internal void ObdelixRefresh()
    {
      SimpleColor = SystemColors.ControlDark;
      if (VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined(VisualStyleElement.Window.FrameLeft.Active))
        ThemedColor = new VisualStyleRenderer(VisualStyleElement.Window.FrameLeft.Active).GetColor(ColorProperty.BorderColor);
      else
        ThemedColor = ProfessionalColors.ToolStripBorder;
    }

    internal void DrawFrameAPI(IntPtr handle, int borderSize, DrawMode mode)
    {
      WindowsAPI.RECT rect;
      WindowsAPI.GetWindowRect(handle, out rect);
      IntPtr hdc = WindowsAPI.GetWindowDC(handle);
      try
      {
        using (Graphics graphics = Graphics.FromHdc(hdc))
        using (Pen pen = new Pen(mode == DrawMode.drwThemed ? ThemedColor : SimpleColor, borderSize))
        {
          pen.Alignment = PenAlignment.Inset;
          graphics.DrawRectangle(pen, 0, 0, rect.Right - rect.Left, rect.Bottom - rect.Top);
        }
      }
      finally
      {
        WindowsAPI.ReleaseDC(handle, hdc);
      }
    }

    public void Dispose()
    {
    }
  }
}
