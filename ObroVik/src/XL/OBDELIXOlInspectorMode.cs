/*
 * Mode flags with no zero member, where Read|Compose combines to 3.
 */
using System;

namespace ObroVik.XL
{
  [Flags]
  internal enum OBDELIXOlInspectorMode{Read=1, Compose=2}
}
