using Microsoft.Win32;

namespace ObroVik.Extensions
{
  /// <summary>
  /// Size and state of the form's region. Initialize takes them from the host, else from the
  /// form's registry key, else from the form's own size; Store keeps them and writes the key.
  /// </summary>
  internal class ObdelixFormRegion
  {
    internal ObdelixRegionState State = ObdelixRegionState.ssNormal;
    internal int Size;
    private OBDELIXForm fForm;

    internal ObdelixFormRegion(OBDELIXForm form)
    {
      fForm = form;
    }

    internal void Initialize()
    {
      ObdelixRegionParam region = new ObdelixRegionParam();
      region.State = ObdelixRegionState.ssNormal;
      region.Size = IsVertical() ? fForm.Height : fForm.Width;
      if ((int)fForm.SendMessageToAppWindowWithYourRegionSize(ref region) != 77)
      {
        using (RegistryKey key = fForm.ObdelixRegistryKey())
        {
          if (key != null)
          {
            region.Size = (int)key.GetValue(fForm.ObdelixLayoutKey() + "Size", region.Size);
            region.State = (ObdelixRegionState)(int)key.GetValue(fForm.ObdelixLayoutKey() + "State", (int)region.State);
          }
        }
      }
      State = region.State;
      Size = region.Size;
    }

    internal void Store(int size, ObdelixRegionState state)
    {
      Size = size;
      State = state;
      using (RegistryKey key = fForm.ObdelixRegistryKey())
      {
        if (key != null)
        {
          key.SetValue(fForm.ObdelixLayoutKey() + "Size", size);
          key.SetValue(fForm.ObdelixLayoutKey() + "State", (int)state);
        }
      }
    }

    private bool IsVertical()
    {
      return fForm.ObdelixLayout == OBDELIXWindowLayout.Top || fForm.ObdelixLayout == OBDELIXWindowLayout.Bottom;
    }
  }
}
