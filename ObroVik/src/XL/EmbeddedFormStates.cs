/*
 * Names two states of an embedded form, and the enum stays hidden from COM.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ObroVik.XL {
    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum EmbeddedFormStates {
        Visible = 1,
        Active = 2
    }
}
