using System.Runtime.InteropServices;

namespace ObroVik.Extensions
{
  /// <summary>
  /// Region state and size as they travel to and from the host.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  internal struct ObdelixRegionParam
  {
    public ObdelixRegionState State;
    public int Size;
  }
}
