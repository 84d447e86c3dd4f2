/*
 * Stand-in for user32.dll, which Mono on Linux does not serve. It is the raw half of
 * ObroVik.Extensions.WindowsAPI, done in managed code over Mono's Windows Forms windows:
 * - every window has a window procedure. Until GWL_WNDPROC is set it is one that hands the
 *   message to the window's Control; SendMessage calls the current one and CallWindowProc the
 *   one it is given;
 * - SetWindowPos offers WM_WINDOWPOSCHANGING to the procedure first and then moves the window
 *   to what the procedure left, without going through Control.SetBoundsCore, as Windows does;
 * - SetParent reparents the native window and keeps its handle; styles are only remembered;
 *   LockWindowUpdate only records the locked window.
 * Mono's internal XplatUI class is reached by reflection for what Windows Forms does not expose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.Extensions
{
  internal static partial class WindowsAPI
  {
    private static readonly Dictionary<IntPtr, IntPtr> fWindowProcs = new Dictionary<IntPtr, IntPtr>();
    private static readonly Dictionary<IntPtr, WndProcDelegate> fControlProcs = new Dictionary<IntPtr, WndProcDelegate>();
    private static readonly Dictionary<IntPtr, IntPtr> fStyles = new Dictionary<IntPtr, IntPtr>();
    private static readonly Dictionary<IntPtr, Graphics> fWindowDCs = new Dictionary<IntPtr, Graphics>();
    private static readonly Type XplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");

    /// <summary>
    /// The window last locked by LockWindowUpdate, IntPtr.Zero when none is.
    /// </summary>
    internal static IntPtr LockedWindow;

    private static object CallXplatUI(string name, Type[] types, object[] args)
    {
      MethodInfo method = XplatUI.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
      return method.Invoke(null, args);
    }

    private static IntPtr ControlWindowProc(IntPtr hWnd)
    {
      WndProcDelegate proc;
      if (!fControlProcs.TryGetValue(hWnd, out proc))
      {
        proc = delegate(IntPtr h, int msg, IntPtr wParam, IntPtr lParam)
        {
          object[] args = new object[] { Message.Create(h, msg, wParam, lParam) };
          CallXplatUI("SendMessage", new Type[] { typeof(Message).MakeByRefType() }, args);
          return ((Message)args[0]).Result;
        };
        fControlProcs[hWnd] = proc;
      }
      return Marshal.GetFunctionPointerForDelegate(proc);
    }

    internal static IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
    {
      return CallWindowProc(GetWindowLong(hWnd, GWL_WNDPROC), hWnd, Msg, wParam, lParam);
    }

    internal static IntPtr CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
    {
      WndProcDelegate proc = (WndProcDelegate)Marshal.GetDelegateForFunctionPointer(lpPrevWndFunc, typeof(WndProcDelegate));
      return proc(hWnd, Msg, wParam, lParam);
    }

    internal static IntPtr GetWindowLong(IntPtr hWnd, int nIndex)
    {
      IntPtr value;
      if (nIndex == GWL_WNDPROC)
        return fWindowProcs.TryGetValue(hWnd, out value) ? value : ControlWindowProc(hWnd);
      return fStyles.TryGetValue(hWnd, out value) ? value : IntPtr.Zero;
    }

    internal static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
    {
      IntPtr old = GetWindowLong(hWnd, nIndex);
      if (nIndex == GWL_WNDPROC)
        fWindowProcs[hWnd] = dwNewLong;
      else
        fStyles[hWnd] = dwNewLong;
      return old;
    }

    internal static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent)
    {
      IntPtr old = GetParent(hWndChild);
      CallXplatUI("SetParent", new Type[] { typeof(IntPtr), typeof(IntPtr) }, new object[] { hWndChild, hWndNewParent });
      return old;
    }

    internal static IntPtr GetParent(IntPtr hWnd)
    {
      Control control = Control.FromHandle(hWnd);
      return control != null && control.Parent != null ? control.Parent.Handle : IntPtr.Zero;
    }

    internal static bool GetWindowRect(IntPtr hWnd, out RECT lpRect)
    {
      Control control = Control.FromHandle(hWnd);
      Point client = control.PointToScreen(Point.Empty);
      lpRect.Left = client.X - (control.Width - control.ClientSize.Width) / 2;
      lpRect.Top = client.Y - (control.Height - control.ClientSize.Height) / 2;
      lpRect.Right = lpRect.Left + control.Width;
      lpRect.Bottom = lpRect.Top + control.Height;
      return true;
    }

    internal static bool ScreenToClient(IntPtr hWnd, ref Point lpPoint)
    {
      lpPoint = Control.FromHandle(hWnd).PointToClient(lpPoint);
      return true;
    }

    internal static bool IsWindowVisible(IntPtr hWnd)
    {
      Control control = Control.FromHandle(hWnd);
      return control != null && control.Visible;
    }

    internal static bool SetForegroundWindow(IntPtr hWnd)
    {
      Form form = Control.FromHandle(hWnd) as Form;
      if (form == null)
        return false;
      form.Activate();
      return true;
    }

    internal static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags)
    {
      Control control = Control.FromHandle(hWnd);
      WINDOWPOS pos = new WINDOWPOS();
      pos.hwnd = hWnd;
      pos.hwndInsertAfter = hWndInsertAfter;
      pos.x = (uFlags & SWP_NOMOVE) != 0 ? control.Left : X;
      pos.y = (uFlags & SWP_NOMOVE) != 0 ? control.Top : Y;
      pos.cx = (uFlags & SWP_NOSIZE) != 0 ? control.Width : cx;
      pos.cy = (uFlags & SWP_NOSIZE) != 0 ? control.Height : cy;
      pos.flags = uFlags;
      IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(pos));
      try
      {
        Marshal.StructureToPtr(pos, ptr, false);
        SendMessage(hWnd, WM_WINDOWPOSCHANGING, IntPtr.Zero, ptr);
        pos = (WINDOWPOS)Marshal.PtrToStructure(ptr, typeof(WINDOWPOS));
      }
      finally
      {
        Marshal.FreeHGlobal(ptr);
      }
      CallXplatUI("SetWindowPos", new Type[] { typeof(IntPtr), typeof(int), typeof(int), typeof(int), typeof(int) },
        new object[] { hWnd, pos.x, pos.y, Math.Max(pos.cx, 0), Math.Max(pos.cy, 0) });
      return true;
    }

    internal static bool LockWindowUpdate(IntPtr hWndLock)
    {
      LockedWindow = hWndLock;
      return true;
    }

    /// <summary>
    /// A device context over the window; Mono clips what is drawn to the client area.
    /// </summary>
    internal static IntPtr GetWindowDC(IntPtr hWnd)
    {
      Graphics graphics = Graphics.FromHwnd(hWnd);
      IntPtr hdc = graphics.GetHdc();
      fWindowDCs[hdc] = graphics;
      return hdc;
    }

    internal static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
    {
      Graphics graphics;
      if (!fWindowDCs.TryGetValue(hDC, out graphics))
        return 0;
      fWindowDCs.Remove(hDC);
      graphics.ReleaseHdc(hDC);
      graphics.Dispose();
      return 1;
    }
  }
}
