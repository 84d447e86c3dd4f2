using System;
using System.Runtime.InteropServices;

namespace ObroVik.Extensions
{
  /// <summary>
  /// The host window a form is embedded in, and the window procedure the form chains into it.
  /// On each WM_WINDOWPOSCHANGING the procedure takes the rectangle offered to the host as
  /// MainPos, lets the form work out both rectangles, places the form, its splitter and header,
  /// and hands the smaller ScreenPos on to the older procedure.
  /// </summary>
  internal class AppWindow : IDisposable
  {
    internal WindowsAPI.WINDOWPOS MainPos = new WindowsAPI.WINDOWPOS();
    internal WindowsAPI.WINDOWPOS ScreenPos = new WindowsAPI.WINDOWPOS();
    internal IntPtr Handle;
    internal IntPtr Parent;
    internal IntPtr OldWindowProc;

    private OBDELIXForm fForm;
    private IntPtr fFormHandle;
    private WindowsAPI.WndProcDelegate fWindowProc;
    private IntPtr fNewWindowProc;

    internal AppWindow(OBDELIXForm form)
    {
      fForm = form;
    }

    internal IntPtr NewWindowProcPointer
    {
      get { return fNewWindowProc; }
    }

    /// <summary>
    /// Keeps the form's handle and makes the procedure's address; the delegate is held here so
    /// the address stays valid.
    /// </summary>
    internal void SetAddress(IntPtr formHandle)
    {
      fFormHandle = formHandle;
      fWindowProc = new WindowsAPI.WndProcDelegate(WindowProc);
      fNewWindowProc = Marshal.GetFunctionPointerForDelegate(fWindowProc);
    }

    internal void SetCurrentProcToOldWindowProc()
    {
      OldWindowProc = WindowsAPI.GetWindowLong(Handle, WindowsAPI.GWL_WNDPROC);
    }

    internal void SetNewWindowProc()
    {
      WindowsAPI.SetWindowLong(Handle, WindowsAPI.GWL_WNDPROC, fNewWindowProc);
    }

    internal void RestoreOldWindowProc()
    {
      if (OldWindowProc != IntPtr.Zero)
        WindowsAPI.SetWindowLong(Handle, WindowsAPI.GWL_WNDPROC, OldWindowProc);
    }

    internal bool CurrentProcEqualMyNewProc()
    {
      return WindowsAPI.GetWindowLong(Handle, WindowsAPI.GWL_WNDPROC) == fNewWindowProc;
    }

    /// <summary>
    /// Asks the host for its whole rectangle and moves the host window there, so every
    /// procedure in the chain lays out its form again.
    /// </summary>
    internal void ObdelixRefresh()
    {
      if ((int)Handle <= 0)
        return;
      fForm.SendMessageToAppWindowWithYourMainPos((int)SubclassMessages.msgGetAppWindowPos);
      WindowsAPI.SetWindowPos(Handle, IntPtr.Zero, MainPos.x, MainPos.y, MainPos.cx, MainPos.cy,
        WindowsAPI.SWP_NOZORDER | WindowsAPI.SWP_NOACTIVATE);
    }

    private IntPtr WindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
    {
      switch (msg)
      {
        case WindowsAPI.WM_WINDOWPOSCHANGING:
          WindowsAPI.WINDOWPOS pos = ObdelixMarshal.PtrToWINDOWPOS(lParam);
          MainPos = pos;
          fForm.RecalcScreenPosition();
          PlaceForm();
          pos.x = ScreenPos.x;
          pos.y = ScreenPos.y;
          pos.cx = ScreenPos.cx;
          pos.cy = ScreenPos.cy;
          Marshal.StructureToPtr(pos, lParam, false);
          break;
        case (int)SubclassMessages.msgSetMainPos:
          MainPos = ObdelixMarshal.PtrToWINDOWPOS(lParam);
          break;
        case (int)SubclassMessages.msgDelProc:
        case (int)SubclassMessages.msgSetNewProc:
          // wParam names a procedure leaving the chain and lParam the one that takes its
          // place; the procedure that calls the leaving one relinks and answers 77.
          if (Marshal.ReadIntPtr(wParam) == OldWindowProc)
          {
            OldWindowProc = Marshal.ReadIntPtr(lParam);
            return (IntPtr)77;
          }
          break;
        case WindowsAPI.WM_PARENTNOTIFY:
          fForm.DoAppWindowProcessWM_PARENTNOTIFY(hWnd, msg, wParam, lParam);
          break;
      }
      return WindowsAPI.CallWindowProc(OldWindowProc, hWnd, msg, wParam, lParam);
    }

    private void PlaceForm()
    {
      WindowsAPI.WINDOWPOS pos = fForm.ScreenPos;
      WindowsAPI.SetWindowPos(fFormHandle, fForm.PositionInZOrder, pos.x, pos.y, pos.cx, pos.cy, pos.flags);
      if (fForm.Splitter != null)
        fForm.Splitter.Place();
      if (fForm.ContainerForm != null)
        fForm.ContainerForm.Pane.Place();
    }

    public void Dispose()
    {
      fWindowProc = null;
      fForm = null;
    }
  }
}
