using System;
using System.Collections;

namespace ObroVik.Extensions
{
  /// <summary>
  /// The forms sharing one layout of a host, as ObdelixFormParam items, and the header pane
  /// shown above them.
  /// </summary>
  internal class ObdelixContainer : IDisposable
  {
    internal ArrayList ListForm = new ArrayList();
    internal ObdelixHeaderPane Pane;

    internal ObdelixContainer(OBDELIXForm form)
    {
      Pane = new ObdelixHeaderPane(form);
    }

    /// <summary>
    /// Index of the item with the same form handle, or -1.
    /// </summary>
    internal int GetIndex(ObdelixFormParam param)
    {
      for (int i = 0; i < ListForm.Count; i++)
      {
        if (((ObdelixFormParam)ListForm[i]).FormHandle == param.FormHandle)
          return i;
      }
      return -1;
    }

    internal void SetItemCaption(ObdelixFormParam param, string caption)
    {
      int index = GetIndex(param);
      if (index >= 0)
      {
        ObdelixFormParam item = (ObdelixFormParam)ListForm[index];
        item.Caption = caption;
        ListForm[index] = item;
      }
      Pane.Invalidate();
    }

    public void Dispose()
    {
      ListForm.Clear();
      Pane.Dispose();
    }
  }
}
