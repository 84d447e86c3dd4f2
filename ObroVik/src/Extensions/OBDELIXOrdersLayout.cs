namespace ObroVik.Extensions
{
  /// <summary>
  /// Which panes span the whole host: olVTotal the side panes, olHTotal the top and bottom ones.
  /// </summary>
  internal enum OBDELIXOrdersLayout
  {
    olVTotal,
    olHTotal
  }
}
