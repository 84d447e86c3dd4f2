/*
 * Visual style options hidden from COM, where Default is 0 and Office2007Plus is 1.
 */
using System.Runtime.InteropServices;
using ObroVik.Extensions;

namespace ObroVik.XL
{
  [ComVisible(false)]
  internal enum OBDELIXOlVisualStyle
  {
      Default = 0,
      Office2007Plus = 1
  }
}
