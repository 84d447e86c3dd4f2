/*
 * A callback type using the cdecl convention that takes a parent window object and a raw parameter
 * pointer and returns an int.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.Extensions
{
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  internal delegate int IntUpdateCTPProc(object CTPParentWindow, IntPtr PCTPParam);
}
