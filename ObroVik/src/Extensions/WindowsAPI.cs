using System;
using System.Runtime.InteropServices;

namespace ObroVik.Extensions
{
  /// <summary>
  /// Window messages, styles, structures and the helpers the form builds on the raw user32
  /// calls. The raw calls themselves are the other part of this partial class.
  /// </summary>
  internal static partial class WindowsAPI
  {
    internal const int WM_ENDSESSION = 0x0016;
    internal const int WM_WINDOWPOSCHANGING = 0x0046;
    internal const int WM_NCCALCSIZE = 0x0083;
    internal const int WM_NCHITTEST = 0x0084;
    internal const int WM_NCPAINT = 0x0085;
    internal const int WM_PARENTNOTIFY = 0x0210;
    internal const int WM_THEMECHANGED = 0x031A;

    internal const int SWP_NOSIZE = 0x0001;
    internal const int SWP_NOMOVE = 0x0002;
    internal const int SWP_NOZORDER = 0x0004;
    internal const int SWP_NOACTIVATE = 0x0010;
    internal const int SWP_FRAMECHANGED = 0x0020;

    internal const int GWL_WNDPROC = -4;
    internal const int GWL_STYLE = -16;

    [Flags]
    internal enum WindowStyles : uint
    {
      WS_CLIPCHILDREN = 0x02000000,
      WS_CLIPSIBLINGS = 0x04000000,
      WS_CHILD = 0x40000000
    }

    internal delegate IntPtr WndProcDelegate(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
      public int Left;
      public int Top;
      public int Right;
      public int Bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct WINDOWPOS
    {
      public IntPtr hwnd;
      public IntPtr hwndInsertAfter;
      public int x;
      public int y;
      public int cx;
      public int cy;
      public int flags;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct NCCalcSizePARAM
    {
      public RECT rect0;
      public RECT rect1;
      public RECT rect2;
      public IntPtr lppos;
    }

    /// <summary>
    /// Replaces a window long such as GWL_WNDPROC; the value is a 32-bit pointer as the form
    /// passes it.
    /// </summary>
    internal static IntPtr SetWindowLong2CheckUnicode(IntPtr hWnd, int nIndex, uint dwNewLong)
    {
      return SetWindowLong(hWnd, nIndex, new IntPtr((long)dwNewLong));
    }

    /// <summary>
    /// Moves the window and puts back its style if the move changed it.
    /// </summary>
    internal static bool SetWindowPosAndRestoreStyle(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags)
    {
      IntPtr style = GetWindowLong(hWnd, GWL_STYLE);
      bool result = SetWindowPos(hWnd, hWndInsertAfter, x, y, cx, cy, flags);
      if (GetWindowLong(hWnd, GWL_STYLE) != style)
        SetWindowLong(hWnd, GWL_STYLE, style);
      return result;
    }

    /// <summary>
    /// Locks drawing of one window; IntPtr.Zero unlocks.
    /// </summary>
    internal static bool APILockWindowUpdate(IntPtr hWnd)
    {
      return LockWindowUpdate(hWnd);
    }

    internal static void SetWinAPIProperty(IntPtr hWnd, WindowStyles style)
    {
      long current = GetWindowLong(hWnd, GWL_STYLE).ToInt64();
      SetWindowLong(hWnd, GWL_STYLE, new IntPtr(current | (long)style));
    }

    internal static void UnSetWinAPIProperty(IntPtr hWnd, WindowStyles style)
    {
      long current = GetWindowLong(hWnd, GWL_STYLE).ToInt64();
      SetWindowLong(hWnd, GWL_STYLE, new IntPtr(current & ~(long)style));
    }
  }
}
