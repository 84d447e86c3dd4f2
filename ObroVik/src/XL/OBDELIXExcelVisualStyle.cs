/*
 * Visual style options hidden from COM, where Default is 0 and Office2007Plus is 1.
 */
using System.Runtime.InteropServices;

namespace ObroVik.XL
{
  [ComVisible(false)]
  public enum OBDELIXExcelVisualStyle
  {
      Default = 0,
      Office2007Plus = 1
  }
}
