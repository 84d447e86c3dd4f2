/*
 * Drop sides as power-of-two flags that can be combined, for example Top|Left gives 9, with
 * Unknown as 0.
 */
using System;

namespace ObroVik.XL
{
  [Flags]
  public enum OBDELIXExcelAllowedDropPositions {Unknown, Top=1, Bottom=2, Right=4, Left=8}
}
