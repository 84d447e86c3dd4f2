namespace ObroVik.Extensions
{
  /// <summary>
  /// Private messages between the forms and the host's subclassed window procedure, in the
  /// WM_APP range.
  /// </summary>
  internal enum SubclassMessages
  {
    msgAddForm = 0x8001,
    msgDeleteForm,
    msgGetAppWindowPos,
    msgSetLatestProc,
    msgGetContainerForm,
    msgSetMainPos,
    msgDelProc,
    msgSetOldProc,
    msgSetNewProc,
    msgSetContainer,
    msgGetTypeSubclass,
    msgGetRegionParam,
    msgSetActivate,
    msgObdelixCommand,
    msgExistServiceForm
  }
}
