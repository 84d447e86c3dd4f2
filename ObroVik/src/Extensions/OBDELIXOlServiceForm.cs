namespace ObroVik.Extensions
{
  /// <summary>
  /// The client-layout instance made by OBDELIXForm.CreateInstanceForClientLayout.
  /// </summary>
  internal class OBDELIXOlServiceForm : OBDELIXForm
  {
  }
}
