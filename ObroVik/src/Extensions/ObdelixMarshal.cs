using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace ObroVik.Extensions
{
  /// <summary>
  /// Copies structures into unmanaged buffers for the host messages; the caller frees each
  /// buffer with Marshal.FreeHGlobal.
  /// </summary>
  internal static class ObdelixMarshal
  {
    internal static IntPtr NewPtr(object structure)
    {
      IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(structure));
      Marshal.StructureToPtr(structure, ptr, false);
      return ptr;
    }

    internal static WindowsAPI.WINDOWPOS PtrToWINDOWPOS(IntPtr ptr)
    {
      return (WindowsAPI.WINDOWPOS)Marshal.PtrToStructure(ptr, typeof(WindowsAPI.WINDOWPOS));
    }

    /// <summary>
    /// One buffer holding the ObdelixFormParam items of the list one after another.
    /// </summary>
    internal static IntPtr NewPtrForObdelixFormParamArray(ArrayList list)
    {
      int size = Marshal.SizeOf(typeof(ObdelixFormParam));
      IntPtr ptr = Marshal.AllocHGlobal(size * Math.Max(list.Count, 1));
      for (int i = 0; i < list.Count; i++)
        Marshal.StructureToPtr(list[i], new IntPtr(ptr.ToInt64() + i * size), false);
      return ptr;
    }
  }
}
