/*
 * Stand-in for the Office host: a plain Windows Forms frame whose DocumentWindow plays the
 * host's document window with its subclassed window procedure. The document window answers
 * the forms' private messages from its own state (the registered forms, the regions kept per
 * layout, its whole rectangle, which is the frame's client area) and keeps that rectangle
 * filled when the frame is resized. It is the last procedure of the chain the forms hook into.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.Extensions;

namespace ObroVik.Stubs
{
    internal class OfficeHost : Form
    {
        internal const int HostVersion = 12;
        internal readonly DocumentWindow Document;

        internal OfficeHost()
        {
            Text = "Office host stand-in";
            ClientSize = new Size(640, 480);
            Document = new DocumentWindow();
            Controls.Add(Document);
            Document.Bounds = ClientRectangle;
            Resize += delegate { LayoutDocument(); };
        }

        /// <summary>
        /// What the host tells a form that embeds in the document window.
        /// </summary>
        internal AppWindowProperty Property(OBDELIXWindowLayout layout, string caption)
        {
            AppWindowProperty property = new AppWindowProperty();
            property.WindowHandle = Document.Handle;
            property.HostHandle = Handle;
            property.HostVersion = HostVersion;
            property.Layout = (int)layout;
            property.Caption = caption;
            property.Splitter = 1;
            property.AlwaysShowHeader = true;
            property.CloseButton = true;
            return property;
        }

        /// <summary>
        /// Offers the document window its whole rectangle through the procedure chain.
        /// </summary>
        internal void LayoutDocument()
        {
            Rectangle full = ClientRectangle;
            WindowsAPI.SetWindowPos(Document.Handle, IntPtr.Zero, full.X, full.Y, full.Width, full.Height,
                WindowsAPI.SWP_NOZORDER | WindowsAPI.SWP_NOACTIVATE);
        }
    }

    internal class DocumentWindow : Control
    {
        internal readonly List<ObdelixFormParam> Forms = new List<ObdelixFormParam>();
        internal readonly Dictionary<OBDELIXWindowLayout, ObdelixRegionParam> Regions = new Dictionary<OBDELIXWindowLayout, ObdelixRegionParam>();

        internal DocumentWindow()
        {
            BackColor = Color.White;
        }

        private int IndexOf(IntPtr formHandle)
        {
            return Forms.FindIndex(delegate(ObdelixFormParam f) { return f.FormHandle == formHandle; });
        }

        protected override void WndProc(ref Message m)
        {
            ObdelixFormParam param = new ObdelixFormParam();
            if (m.Msg >= (int)SubclassMessages.msgAddForm && m.Msg <= (int)SubclassMessages.msgExistServiceForm
                && m.Msg != (int)SubclassMessages.msgGetRegionParam && m.LParam != IntPtr.Zero)
                param = (ObdelixFormParam)Marshal.PtrToStructure(m.LParam, typeof(ObdelixFormParam));
            switch ((SubclassMessages)m.Msg)
            {
                case SubclassMessages.msgAddForm:
                    if (IndexOf(param.FormHandle) >= 0)
                    {
                        m.Result = (IntPtr)77;
                        return;
                    }
                    Forms.Add(param);
                    m.Result = (IntPtr)1;
                    return;
                case SubclassMessages.msgDeleteForm:
                    if (IndexOf(param.FormHandle) >= 0)
                        Forms.RemoveAt(IndexOf(param.FormHandle));
                    m.Result = (IntPtr)1;
                    return;
                case SubclassMessages.msgGetAppWindowPos:
                    WindowsAPI.WINDOWPOS pos = ObdelixMarshal.PtrToWINDOWPOS(m.LParam);
                    Rectangle full = Parent.ClientRectangle;
                    pos.x = full.X;
                    pos.y = full.Y;
                    pos.cx = full.Width;
                    pos.cy = full.Height;
                    Marshal.StructureToPtr(pos, m.LParam, false);
                    m.Result = (IntPtr)1;
                    return;
                case SubclassMessages.msgSetMainPos:
                    WindowsAPI.WINDOWPOS main = ObdelixMarshal.PtrToWINDOWPOS(m.LParam);
                    Bounds = new Rectangle(main.x, main.y, main.cx, main.cy);
                    m.Result = (IntPtr)1;
                    return;
                case SubclassMessages.msgGetContainerForm:
                    m.Result = (IntPtr)(param.Layout == OBDELIXWindowLayout.Client ? 55 : 0);
                    return;
                case SubclassMessages.msgDelProc:
                    // Reached the end of the chain: the leaving procedure is the window's own one.
                    if (WindowsAPI.GetWindowLong(Handle, WindowsAPI.GWL_WNDPROC) == Marshal.ReadIntPtr(m.WParam))
                    {
                        WindowsAPI.SetWindowLong(Handle, WindowsAPI.GWL_WNDPROC, Marshal.ReadIntPtr(m.LParam));
                        m.Result = (IntPtr)77;
                    }
                    return;
                case SubclassMessages.msgSetLatestProc:
                case SubclassMessages.msgSetNewProc:
                case SubclassMessages.msgGetTypeSubclass:
                    m.Result = IntPtr.Zero;
                    return;
                case SubclassMessages.msgSetContainer:
                    Regions[param.Layout] = (ObdelixRegionParam)Marshal.PtrToStructure(m.WParam, typeof(ObdelixRegionParam));
                    m.Result = (IntPtr)77;
                    return;
                case SubclassMessages.msgGetRegionParam:
                    ObdelixRegionParam region;
                    if (Regions.TryGetValue((OBDELIXWindowLayout)(int)m.LParam, out region))
                    {
                        Marshal.StructureToPtr(region, m.WParam, false);
                        m.Result = (IntPtr)77;
                    }
                    return;
                case SubclassMessages.msgSetActivate:
                    m.Result = (IntPtr)(param.AppHandle == Handle ? 77 : 0);
                    return;
            }
            base.WndProc(ref m);
        }
    }
}
