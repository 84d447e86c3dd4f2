using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.Extensions
{
  internal static class Utils
  {
    /// <summary>
    /// Which sides offer their procedure through msgSetLatestProc in ObdelixInject.
    /// </summary>
    internal static OBDELIXOrdersLayout OrderLayout = OBDELIXOrdersLayout.olVTotal;

    internal static void CopyAppWindowProperty(ref AppWindowProperty target, AppWindowProperty source)
    {
      target = source;
    }

    /// <summary>
    /// Sends the two values to the window as an obdelixPostMessageCmd command; lParam points to
    /// a buffer holding both, freed once the window has read it.
    /// </summary>
    internal static IntPtr SendMessageCluster(IntPtr handle, IntPtr wParam, IntPtr lParam)
    {
      IntPtr cluster = Marshal.AllocHGlobal(2 * IntPtr.Size);
      try
      {
        Marshal.WriteIntPtr(cluster, wParam);
        Marshal.WriteIntPtr(cluster, IntPtr.Size, lParam);
        return WindowsAPI.SendMessage(handle, (int)SubclassMessages.msgObdelixCommand, (IntPtr)(int)ObdelixCommand.obdelixPostMessageCmd, cluster);
      }
      finally
      {
        Marshal.FreeHGlobal(cluster);
      }
    }

    internal static void ReceiveMessageCluster(Message msg, out IntPtr wParam, out IntPtr lParam)
    {
      wParam = Marshal.ReadIntPtr(msg.LParam);
      lParam = Marshal.ReadIntPtr(msg.LParam, IntPtr.Size);
    }
  }
}
