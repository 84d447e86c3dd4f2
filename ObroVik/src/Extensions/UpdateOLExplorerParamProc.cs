/*
 * A callback type using the cdecl convention that takes a region handle and a WINDOWPOS passed by
 * value and returns nothing.
 */
using System.Runtime.InteropServices;

namespace ObroVik.Extensions
{
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  internal delegate void IntUpdateOLExplorerParamProc(
      System.IntPtr ARegionHandle,
      WindowsAPI.WINDOWPOS AWindowPos);
}
