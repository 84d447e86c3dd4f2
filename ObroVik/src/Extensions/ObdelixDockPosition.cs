namespace ObroVik.Extensions
{
  /// <summary>
  /// Dock position of a task pane as the host numbers it.
  /// </summary>
  internal enum ObdelixDockPosition
  {
    dpLeft,
    dpTop,
    dpRight,
    dpBottom,
    dpFloating
  }
}
