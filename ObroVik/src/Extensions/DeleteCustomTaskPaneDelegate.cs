/*
 * A callback type using the cdecl convention that takes a position and a parent window object and
 * returns an int.
 */
using System.Runtime.InteropServices;

namespace ObroVik.Extensions
{
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  internal delegate int IntDeleteCTPProc(int position, object CTPParentWindow);
}
