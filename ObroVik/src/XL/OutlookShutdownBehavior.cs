/*
 * Shutdown behavior options hidden from COM, where Slow is 0 and so the default, and Fast is 1.
 */
using System.Runtime.InteropServices;

namespace ObroVik.XL
{
  [ComVisible(false)]
  internal enum OutlookShutdownBehavior {Slow, Fast}
}
