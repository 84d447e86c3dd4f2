using System;
using System.Runtime.InteropServices;

namespace ObroVik.Extensions
{
  /// <summary>
  /// A form as the host sees it; List points to Count more of these, the container's forms.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
  internal struct ObdelixFormParam
  {
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string Caption;
    public IntPtr FormHandle;
    public IntPtr AppHandle;
    public IntPtr NewWindowProc;
    public IntPtr OldWindowProc;
    public OBDELIXWindowLayout Layout;
    public int ItemType;
    public int Count;
    public IntPtr List;
    public WindowsAPI.WINDOWPOS MainPos;
  }
}
