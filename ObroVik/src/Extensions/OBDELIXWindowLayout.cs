namespace ObroVik.Extensions
{
  /// <summary>
  /// Where the form sits in the host window; AppWindowProperty.Layout holds the number.
  /// </summary>
  internal enum OBDELIXWindowLayout
  {
    Client,
    Left,
    Right,
    Top,
    Bottom,
    Dialog
  }
}
