using ObroVik.XL;

namespace ObroVik.Extensions
{
  /// <summary>
  /// The form region's state, numbered as the public OBDELIXRegionState.
  /// </summary>
  internal enum ObdelixRegionState
  {
    ssNormal = OBDELIXRegionState.Normal,
    ssHidden = OBDELIXRegionState.Hidden,
    ssMinimize = OBDELIXRegionState.Minimized
  }
}
