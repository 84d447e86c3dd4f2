using System;

namespace ObroVik.Extensions
{
  /// <summary>
  /// One bit a side; all four together are OBDELIXForm.DefaultBorderSides, 15.
  /// </summary>
  [Flags]
  internal enum ObdelixBorderSides
  {
    bsLeft = 1,
    bsTop = 2,
    bsRight = 4,
    bsBottom = 8
  }
}
