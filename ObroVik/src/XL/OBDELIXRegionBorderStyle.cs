/*
 * Border style options hidden from COM, where None is 0 and FixedSingle is 1.
 */
using System.Runtime.InteropServices;

namespace ObroVik.XL
{
  [ComVisible(false)]
  public enum OBDELIXRegionBorderStyle {None, FixedSingle}
}
