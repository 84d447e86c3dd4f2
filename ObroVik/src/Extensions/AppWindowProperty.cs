using System;

namespace ObroVik.Extensions
{
  /// <summary>
  /// What the host tells a form about the window it embeds in; Show copies it whole.
  /// </summary>
  internal struct AppWindowProperty
  {
    public IntPtr WindowHandle;
    public IntPtr EmulateWindowHandle;
    public IntPtr HostHandle;
    public int HostVersion;
    public int ItemType;
    public int ContainerType;
    public int Layout;
    public int Splitter;
    public int Offset;
    public string Caption;
    public bool AlwaysShowHeader;
    public bool CloseButton;
  }
}
