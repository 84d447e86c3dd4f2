namespace ObroVik.Extensions
{
  /// <summary>
  /// drwSimple draws a plain frame, drwThemed one in the host theme's colour.
  /// </summary>
  internal enum DrawMode
  {
    drwSimple,
    drwThemed
  }
}
