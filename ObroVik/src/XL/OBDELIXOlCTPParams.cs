/*
 * Layout settings grouped together: a type byte, dock position, size, splitter, host version,
 * visibility, theme index and splitter size.
 */
using ObroVik.Extensions;

namespace ObroVik.XL
{
  internal struct OBDELIXOlCTPParams
  {
    internal byte pType;
    internal ObdelixDockPosition position;
    internal int size;
    internal uint splitter;
    internal int hostVersion;
    internal bool visible;
    internal short themeIndex;
    internal short splitterSize;
  }
}
