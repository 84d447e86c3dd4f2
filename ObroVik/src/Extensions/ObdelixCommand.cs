namespace ObroVik.Extensions
{
  /// <summary>
  /// Command codes carried in wParam of msgObdelixCommand.
  /// </summary>
  internal enum ObdelixCommand
  {
    obdelixPostMessageCmd = 1,
    obdelixSetFocus,
    obdelixEmulateKey,
    obdelixFormFocused,
    obdelixHideForm
  }
}
