/*
 * Embeds a borderless child form beside or inside a host window. It chains into that window's
 * procedure through a private message protocol, then works out a smaller rectangle for the host
 * window so the form has room. Show(AppWindowProperty) reads the host geometry, prepares the
 * theme, container pane, splitter and region helpers, computes both rectangles in
 * RecalcScreenPosition and hooks in through ObdelixInject. Hide and ObdelixReject undo this, and
 * ObdelixExtract hands the hook to another form in the container when needed. Each Send helper puts
 * its data in unmanaged buffers that it allocates and frees around one SendMessage. State shared
 * between calls lives in fInjected, fVisible, the AppWindow's MainPos and procedure pointers, and
 * UserWidth/UserHeight.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Collections.Generic;

using Microsoft.Win32;

namespace ObroVik.Extensions
{
    /// <summary>
    /// Base form for embedded panes. Descendants override the virtual members (BorderSize,
    /// BorderSides, PositionInZOrder, Show, the OnOBDELIX hooks and others) to change drawing, z-order
    /// and focus behaviour, while the host protocol logic stays here.
    /// </summary>
    public class OBDELIXForm : Form
    {
        /// <summary>
        /// Width in pixels of the nonclient border that WM_NCCALCSIZE takes from the client area
        /// and DrawBorder paints; BorderSize returns it unless a descendant overrides it.
        /// </summary>
        internal const int DefaultBorderSize = 1;
        /// <summary>
        /// Flag set of ObdelixBorderSides values that WndProc tests one bit at a time; only sides whose
        /// flag is set lose BorderSize pixels of client area.
        /// </summary>
        internal const uint DefaultBorderSides = 15u;
		#region Designer generated code
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Declared outside the try so the finally can dispose the log indent; the null check
			// covers a failure in the LogIndent constructor itself.
			LogIndent indent = null;
			try
			{
				indent = new LogIndent(string.Format("*** Dispose({0})[{1}][{2}]", disposing, this.GetType().Name, this.Text));
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
						components = null;
					}
					// At runtime a still-visible form is unhooked from the host first, because
					// ObdelixReject needs fAppWindow and fContainerForm, which DisposeObdelixObject
					// releases right after.
					if (!this.DesignMode)
					{
						if (fVisible)
						{
							ObdelixReject();
						}
						DisposeObdelixObject();
						GC.SuppressFinalize(this);
					}
				}
				base.Dispose( disposing );
			}
			finally
			{
                if (indent != null) indent.Dispose();
			}
        }
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// OBDELIXForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OBDELIXForm";
            this.ShowInTaskbar = false;
			this.Text = "OBDELIXForm";
			this.ResumeLayout(false);
		}
		#endregion
                
        /// <summary>
        /// Rectangle for this form, worked out by RecalcScreenPosition in the same coordinates as
        /// the host's MainPos. Only the x, y, cx, cy and flags fields are set here.
        /// </summary>
        internal WindowsAPI.WINDOWPOS ScreenPos = new WindowsAPI.WINDOWPOS();

        /// <summary>
        /// Set by DoActivated and cleared by DoDeactivate, so Activated and Deactivate alternate
        /// strictly and neither fires twice in a row.
        /// </summary>
        internal bool ActivateEventFlag = false;
        /// <summary>
        /// Copied from the host property in Show; when true the container header is shown whatever
        /// the number of forms.
        /// </summary>
        internal bool AlwaysShowHeader = false;
        /// <summary>
        /// Copied from AppWindowProperty.CloseButton in Show.
        /// </summary>
        internal bool CloseButtonOnHeader = false;

        /// <summary>
        /// Virtual so descendants can change the border width; a value of 0 turns off both the
        /// client-area inset and the painting in DrawBorder.
        /// </summary>
        internal virtual int BorderSize
        {
            get
            {
                return DefaultBorderSize;
            }
        }

        /// <summary>
        /// Descendants can clear side flags to keep the border on fewer edges.
        /// </summary>
        internal virtual uint BorderSides
        {
            get
            {
                return DefaultBorderSides;
            }
        }

        /// <summary>
        /// Number of forms a container must hold before the shared header is shown. With
        /// AlwaysShowHeader any count qualifies, even 0; otherwise at least 2 forms must share the
        /// container. IsHeaderVisible, RecalcScreenPosition, SetBoundsCore, Show and ShowOnTop all
        /// compare ListForm.Count against it.
        /// </summary>
        internal int MinFormOnContainerWhenShowHeader
        {
            get
            {
                if (AlwaysShowHeader)
                    return 0;
                else
                    return 2;
            }
        }

        /// <summary>
        /// Replaces the base style outright with a clipped child window, so the form gets no
        /// caption or frame and its handle can be parented into the host's window tree. The value
        /// is also kept in fCreateParams.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get 
            {
                this.fCreateParams = base.CreateParams;
                this.fCreateParams.Style	= (int)(WindowsAPI.WindowStyles.WS_CHILD | 
											  WindowsAPI.WindowStyles.WS_CLIPCHILDREN |
											  WindowsAPI.WindowStyles.WS_CLIPSIBLINGS);
				return fCreateParams;	  
            }
        }

        /// <summary>
        /// Creates the helpers in one place, each owned by this form; Initialize calls it, and
        /// descendants can override it to supply their own helpers.
        /// </summary>
        internal virtual void CreateObdelixObjectInstances()
        {
            this.fFormRegion = new ObdelixFormRegion(this);
            this.fTheme = new ObdelixTheme();
            this.fAppWindow = new AppWindow(this);
            this.fContainerForm = new ObdelixContainer(this);
            this.fSplitter = new ObdelixSplitter(this);
        }

        /// <summary>
        /// Releases the helpers in reverse creation order and nulls each field, so a second call
        /// does nothing. The region helper is dropped without being disposed.
        /// </summary>
        internal virtual void DisposeObdelixObject()
        {
            if (fSplitter != null)
            {
                fSplitter.Dispose();
                fSplitter = null;
            }
            if (fContainerForm != null)
            {
                fContainerForm.Dispose();
                fContainerForm = null;
            }
            if (fAppWindow != null)
            {
                fAppWindow.Dispose();
                fAppWindow = null;
            }
            if (fTheme != null)
            {
                fTheme.Dispose();
                fTheme = null;
            }
            if (fFormRegion != null)
            {
                fFormRegion = null;
            }
        }

        /// <summary>
        /// Picks the frame style from the host version captured in Show. Versions 9 and 10 get a
        /// plain frame and 11, 12 and 14 a themed one. Any other version leaves the nonclient area
        /// as the default WM_NCPAINT handling drew it.
        /// </summary>
        internal virtual void DrawBorder()
        {
            if (!(this.BorderSize > 0))
                return;
            switch (fHostVersion)
            {
                case 9:
                case 10:
                    fTheme.DrawFrameAPI(ObdelixHandle, this.BorderSize, DrawMode.drwSimple);
                    break;
                case 11:
                case 12:
                case 14:
                    fTheme.DrawFrameAPI(ObdelixHandle, this.BorderSize, DrawMode.drwThemed);
                    break;
            }
		}

        /// <summary>
        /// Window the form is placed after in the z-order. The default zero makes
        /// RecalcScreenPosition add SWP_NOZORDER, and makes Show and ShowOnTop skip their
        /// SetWindowPos call.
        /// </summary>
        internal virtual IntPtr PositionInZOrder
        {
            get 
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// While locked, setting Visible only changes fVisible, without showing or hiding the form.
        /// Locking copies fVisible into UserVisible and unlocking writes that copy back, so any
        /// Visible change made during the lock is dropped. Example: visible, lock, Visible = false,
        /// unlock gives fVisible true again.
        /// </summary>
        internal bool LockVisible
        {
            get { return _lockVisible; }
            set
            {
                if (_lockVisible != value)
                {
                    _lockVisible = value;
                    if (value)
                    {
                        UserVisible = this.fVisible;
                    }
                    else
                    {
                        this.fVisible = UserVisible;
                    }
                }
            }
        }

        /// <summary>
        /// True when fSplitterStyle is 0, meaning no splitter was requested or the layout is
        /// Client. The size then comes from SetBoundsCore and a collapsed form still reserves
        /// space. Otherwise the size comes from FormRegion, and collapsing leaves only the splitter
        /// depth reserved.
        /// </summary>
        internal bool EnableSize
        {
            get
            {
                return (fSplitterStyle == 0);
            }
        }

        internal bool Injected
        {
            get
            {
                return this.fInjected;
            }
        }

        /// <summary>
        /// Invokes the Activated handlers; virtual so descendants can add work around the event.
        /// </summary>
        internal virtual void OnActivated()
        {
            if (activatedHandlers != null)
                activatedHandlers(this, new EventArgs());
        }
        /// <summary>
        /// Raises Activated only while fVisible is set and no activation is pending, which pairs it
        /// with DoDeactivate.
        /// </summary>
        internal void DoActivated()
        {
            if (Visible)
            {
                if (!ActivateEventFlag)
                {
                    ActivateEventFlag = true;
                    OnActivated();
                }
            }
        }

        /// <summary>
        /// Raises Deactivate only after a matching activation. It tests fVisible, so callers must
        /// run it before clearing that flag, as Hide does.
        /// </summary>
        internal void DoDeactivate()
        {
            if (Visible)
            {
                if (ActivateEventFlag)
                {
                    ActivateEventFlag = false;
                    if (deactivateHandlers != null)
                        deactivateHandlers(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Maps the focus flag onto the virtual enter and leave hooks.
        /// </summary>
        internal virtual void DoInstanceFocused(bool focused)
        {
            if (focused)
                this.OnOBDELIXEnter();
            else
                this.OnOBDELIXLeave();
        }

        /// <summary>
        /// Set from the obdelixFormFocused command in WndProc. A repeated value is ignored, so
        /// OnOBDELIXEnter and OnOBDELIXLeave fire only on real transitions.
        /// </summary>
        internal bool InstanceFocused
        {
            get { return fInstanceFocused; }
            set
            {
                if (fInstanceFocused != value)
                {
                    fInstanceFocused = value;
                    DoInstanceFocused(fInstanceFocused);
                }
            }
        }

        /// <summary>
        /// Called last in RecalcScreenPosition so descendants can adjust ScreenPos for the current
        /// layout; empty by default.
        /// </summary>
        internal virtual void OffsetFormPosition(OBDELIXWindowLayout layout) { }

        /// <summary>
        /// Item type comes from the host property captured in Show; item types 12 through 17 and
        /// 100 count here, and descendants may override.
        /// </summary>
        internal virtual bool IsInspector()
        {
            return ((ItemType >= 12) && (ItemType <= 17)) ||
                   (ItemType == 100);
        }

        /// <summary>
        /// Derives two rectangles from the host window's MainPos: ScreenPos for this form, and
        /// fAppWindow.ScreenPos for the part left to the host. It only stores them and applies
        /// nothing. It returns at once until Show has assigned a positive host handle.
        /// </summary>
        internal void RecalcScreenPosition()
        {
            if ((int)fAppWindow.Handle <= 0)
                return;
            // Splitter offsets and thickness; the thickness switches to the collapsed value while
            // the region is minimized. All three stay 0 without a splitter.
            int splitterDeltaX = 0, splitterDeltaY = 0, splitterDepthValue = 0;
            // A SWP_FRAMECHANGED flag in MainPos marks a pass in which the form's size is added
            // back onto MainPos and the host is not shifted. Every shift below is multiplied by
            // Convert.ToByte(!headerAll), which is 0 in that case.
            bool headerAll = ((fAppWindow.MainPos.flags & WindowsAPI.SWP_FRAMECHANGED) != 0);
            if (Splitter != null)
            {
                splitterDepthValue = Splitter.Depth.Normal;
                if (FormRegion.State == ObdelixRegionState.ssMinimize)
                {
                    splitterDepthValue = Splitter.Depth.Collapsed;
                }
                splitterDeltaX = Splitter.DeltaX;
                splitterDeltaY = Splitter.DeltaY;
            }
            // Lower bound for Top and Bottom panes: 10 pixels, or the header height plus 1 when
            // the header is shown, so the header never fills the whole pane.
            int HeaderPaneHeight = 10;
            if (ContainerForm != null)
            {
                if (ContainerForm.ListForm.Count >= MinFormOnContainerWhenShowHeader)
                {
                   HeaderPaneHeight = ContainerForm.Pane.HeaderHeight + 1;
                }
            }
            // WINDOWPOS is a struct, so both rectangles start as value copies of MainPos and are
            // then trimmed per layout.
            ScreenPos = fAppWindow.MainPos;
            fAppWindow.ScreenPos = fAppWindow.MainPos;
            switch (fObdelixLayout)
            {
                case OBDELIXWindowLayout.Client:
					// Client layout forces the splitter style to 0, so EnableSize holds. The
					// client-layout instance keeps zero height and only moves the host below the
					// header. An ordinary client form takes the host's whole rectangle and leaves
					// the host zero width.
					fSplitterStyle = 0;
                    if (IsClientLayout)
                    {
                        ScreenPos.cy = 0;
                        if (fContainerForm.ListForm.Count >= MinFormOnContainerWhenShowHeader)
                        {
                            fAppWindow.ScreenPos.y += fContainerForm.Pane.HeaderHeight;
                            fAppWindow.ScreenPos.cy -= fContainerForm.Pane.HeaderHeight;
                        }
                    }
                    else
                    {
                        fAppWindow.ScreenPos.cx = 0;
                    }
                    break;
                case OBDELIXWindowLayout.Left:
                    // Example with MainPos x=0, cx=800, UserWidth=200, no delta, depth 4,
                    // headerAll false: the form gets cx=200 and the host becomes x=204, cx=596.
                    // With UserWidth=900 the upper clamp gives cx=800-10-4=786, which leaves the
                    // host 10 pixels.
                    ScreenPos.cx = UserWidth + splitterDeltaX;
                    if (headerAll)
                    {
                        ScreenPos.x = this.Location.X;
                        fAppWindow.MainPos.x = ScreenPos.x;
                        fAppWindow.MainPos.cx += ScreenPos.cx + splitterDepthValue;
                    }
                    // A splitter delta is folded into UserWidth, but only while injected, so later
                    // passes start from the new width.
                    if (splitterDeltaX != 0 && fInjected)
                        UserWidth = ScreenPos.cx;

                    // Upper clamp: at least 10 pixels of host width remain beside the form and
                    // splitter.
                    if (ScreenPos.cx + splitterDepthValue > fAppWindow.MainPos.cx - 10)
                    {
                        ScreenPos.cx = fAppWindow.MainPos.cx - 10 - splitterDepthValue;
                        if (fInjected && splitterDeltaX != 0)
                            UserWidth = ScreenPos.cx;
                    }
                    // Lower clamp: the form and splitter together stay at least 10 pixels wide.
                    if (ScreenPos.cx + splitterDepthValue < 10)
                    {
                        ScreenPos.cx = 10 - splitterDepthValue;
                        if (fInjected && splitterDeltaX != 0)
                            UserWidth = ScreenPos.cx;
                    }
                    // VOffset from the host property moves the pane down and shortens it by the
                    // same amount.
                    ScreenPos.y += VOffset;
                    ScreenPos.cy -= VOffset;
                    // Collapsed in splitter mode, the host gives up only the collapsed splitter
                    // depth, not the form's width.
                    if (FormRegion.State == ObdelixRegionState.ssMinimize && !EnableSize)
                    {
                        fAppWindow.ScreenPos.x += splitterDepthValue;
                        fAppWindow.ScreenPos.cx -= splitterDepthValue;
                    }
                    else
                    {
                        fAppWindow.ScreenPos.x += (ScreenPos.cx + splitterDepthValue) * Convert.ToByte(!headerAll);
                        fAppWindow.ScreenPos.cx -= (ScreenPos.cx + splitterDepthValue) * Convert.ToByte(!headerAll);
                    }
                    break;
                case OBDELIXWindowLayout.Right:
                    // The left edge is measured back from the host's right edge and moved by the
                    // delta, and the width changes by the opposite amount, so the right edge stays
                    // put. Example: MainPos x=0, cx=800, UserWidth=200, deltaX=-20 gives x=580,
                    // cx=220.
                    ScreenPos.cx = UserWidth;
                    if (headerAll)
                        fAppWindow.MainPos.cx += ScreenPos.cx + splitterDepthValue;
                    ScreenPos.x = fAppWindow.MainPos.x + fAppWindow.MainPos.cx - ScreenPos.cx + splitterDeltaX;
                    ScreenPos.cx -= splitterDeltaX;
                    if (splitterDeltaX != 0 && fInjected)
                        UserWidth = ScreenPos.cx;
                    // After either clamp, x is recomputed from the right edge, so the form stays
                    // flush right.
                    if (ScreenPos.cx + splitterDepthValue > fAppWindow.MainPos.cx - 10)
                    {
                        ScreenPos.cx = fAppWindow.MainPos.cx - 10 - splitterDepthValue;
                        ScreenPos.x = fAppWindow.MainPos.x + fAppWindow.MainPos.cx - ScreenPos.cx;
                        if (fInjected && splitterDeltaX != 0)
                            UserWidth = ScreenPos.cx;
                    }
                    if (ScreenPos.cx + splitterDepthValue < 10)
                    {
                        ScreenPos.cx = 10 - splitterDepthValue;
                        ScreenPos.x = fAppWindow.MainPos.x + fAppWindow.MainPos.cx - ScreenPos.cx;
                        if (fInjected && splitterDeltaX != 0)
                            UserWidth = ScreenPos.cx;
                    }

                    ScreenPos.y += VOffset;
                    ScreenPos.cy -= VOffset;
                    if (FormRegion.State == ObdelixRegionState.ssMinimize && !EnableSize)
                    {
                        // Only the host's width shrinks; its left edge stays where it was.
                        fAppWindow.ScreenPos.cx -= splitterDepthValue;
                    }
                    else
                    {
                        fAppWindow.ScreenPos.cx -= (ScreenPos.cx + splitterDepthValue) * Convert.ToByte(!headerAll);
                    }
                    break;
                case OBDELIXWindowLayout.Top:
                    // Mirrors the Left case on the vertical axis, except that the lower clamp uses
                    // HeaderPaneHeight rather than 10.
                    ScreenPos.cy = UserHeight + splitterDeltaY;
                    if (headerAll)
                    {
                        ScreenPos.y = this.Top;
                        fAppWindow.MainPos.y = ScreenPos.y;
                        fAppWindow.MainPos.cy += ScreenPos.cy + splitterDepthValue;
                    }
                    if (splitterDeltaY != 0 && fInjected)
                        UserHeight = ScreenPos.cy;
                    if (ScreenPos.cy + splitterDepthValue > fAppWindow.MainPos.cy - 10)
                    {
                        ScreenPos.cy = fAppWindow.MainPos.cy - 10 - splitterDepthValue;
                        if (fInjected && splitterDeltaY != 0)
                            UserHeight = ScreenPos.cy;
                    }
                    if (ScreenPos.cy + splitterDepthValue < HeaderPaneHeight)
                    {
                        ScreenPos.cy = HeaderPaneHeight - splitterDepthValue;
                        if (fInjected && splitterDeltaY != 0)
                            UserHeight = ScreenPos.cy;
                    }
                    if (FormRegion.State == ObdelixRegionState.ssMinimize && !EnableSize)
                    {
                        fAppWindow.ScreenPos.y += splitterDepthValue;
                        fAppWindow.ScreenPos.cy -= splitterDepthValue;
                    }
                    else
                    {
                        fAppWindow.ScreenPos.y += (ScreenPos.cy + splitterDepthValue) * Convert.ToByte(!headerAll);
                        fAppWindow.ScreenPos.cy -= (ScreenPos.cy + splitterDepthValue) * Convert.ToByte(!headerAll);
                    }
                    break;
                case OBDELIXWindowLayout.Bottom:
                    // Mirrors the Right case on the vertical axis, measuring from the host's
                    // bottom edge and clamping below at HeaderPaneHeight.
                    ScreenPos.cy = UserHeight;
                    if (headerAll)
                        fAppWindow.MainPos.cy += ScreenPos.cy + splitterDepthValue;
                    ScreenPos.y = fAppWindow.MainPos.y + fAppWindow.MainPos.cy - ScreenPos.cy + splitterDeltaY;
                    ScreenPos.cy -= splitterDeltaY;
                    if (splitterDeltaY != 0 && fInjected)
                        UserHeight = ScreenPos.cy;
                    if (ScreenPos.cy + splitterDepthValue > fAppWindow.MainPos.cy - 10)
                    {
                        ScreenPos.cy = fAppWindow.MainPos.cy - 10 - splitterDepthValue;
                        ScreenPos.y = fAppWindow.MainPos.y + fAppWindow.MainPos.cy - ScreenPos.cy;
                        if (fInjected && splitterDeltaY != 0)
                            UserHeight = ScreenPos.cy;
                    }
                    if (ScreenPos.cy + splitterDepthValue < HeaderPaneHeight)
                    {
                        ScreenPos.cy = HeaderPaneHeight - splitterDepthValue;
                        ScreenPos.y = fAppWindow.MainPos.y + fAppWindow.MainPos.cy - ScreenPos.cy;
                        if (fInjected && splitterDeltaY != 0)
                            UserHeight = ScreenPos.cy;
                    }
                    if (FormRegion.State == ObdelixRegionState.ssMinimize && !EnableSize)
                    {
                        fAppWindow.ScreenPos.cy -= splitterDepthValue;
                    }
                    else
                    {
                        fAppWindow.ScreenPos.cy -= (ScreenPos.cy + splitterDepthValue) * Convert.ToByte(!headerAll);
                    }
                    break;
                // Dialog and any unknown layout keep ScreenPos equal to MainPos and leave the host
                // rectangle as it was.
                case OBDELIXWindowLayout.Dialog:
                    break;
                default:
                    break;
            }
            // While the header is shown, the form moves below it and gives up that height, except
            // a form collapsed in splitter mode. cy shrinks only while it is larger than the
            // header, so this step never takes it to zero or below.
            if (fContainerForm != null)
            {
                if (fContainerForm.ListForm.Count >= MinFormOnContainerWhenShowHeader)
                {
                    if (FormRegion.State != ObdelixRegionState.ssMinimize || this.EnableSize)
                    {
                        ScreenPos.y += fContainerForm.Pane.HeaderHeight;
                        if (ScreenPos.cy > fContainerForm.Pane.HeaderHeight)
                            ScreenPos.cy -= fContainerForm.Pane.HeaderHeight;
                    }
                }
            }
            // SWP_NOSIZE is added when the size already matches, so only a move is requested.
            // SWP_NOZORDER is left out when PositionInZOrder names a window to insert after.
            int noSizeFlag = 0;
            if (ScreenPos.cx == this.Width && ScreenPos.cy == this.Height)
                noSizeFlag = WindowsAPI.SWP_NOSIZE;
            if (PositionInZOrder != IntPtr.Zero)
                ScreenPos.flags = WindowsAPI.SWP_NOACTIVATE | noSizeFlag;
            else
                ScreenPos.flags = WindowsAPI.SWP_NOZORDER | WindowsAPI.SWP_NOACTIVATE | noSizeFlag;
            OffsetFormPosition(fObdelixLayout);
        }

        /// <summary>
        /// Same threshold test as the other header checks; false when there is no container.
        /// </summary>
        internal bool IsHeaderVisible()
        {
            bool result = false;
            if (fContainerForm != null)
            {
                result = fContainerForm.ListForm.Count >= MinFormOnContainerWhenShowHeader;
            }
            return result;
        }

        /// <summary>
        /// Fills FormParam with the caption, this form's handle, the host handle, both procedure
        /// pointers and MainPos. Count and List are reset here and filled per message by
        /// SendMessageToAppWindowWithFormParam; callers run this before sending.
        /// </summary>
        internal void InitFormParamStructure()
        {
            this.FormParam.Caption = Text;
            this.FormParam.FormHandle = this.ObdelixHandle;
            this.FormParam.AppHandle = fAppWindow.Handle;
            this.FormParam.NewWindowProc = fAppWindow.NewWindowProcPointer;
            this.FormParam.OldWindowProc = fAppWindow.OldWindowProc;
            this.FormParam.Layout = this.ObdelixLayout;
            this.FormParam.ItemType = ItemType;
            this.FormParam.Count = 0;
            this.FormParam.List = IntPtr.Zero;
            this.FormParam.MainPos = fAppWindow.MainPos;

        }

        /// <summary>
        /// Hooks this form into the host window and does nothing when already injected or when the
        /// handle is zero. It registers with msgAddForm; on any reply other than 77 it refreshes
        /// MainPos through msgGetAppWindowPos, installs its own procedure and sets fInjected. On a
        /// 77 reply fInjected stays false, and the host is refreshed either way.
        /// </summary>
        internal void ObdelixInject()
        {
            using (LogIndent indent = new LogIndent(string.Format("OBDELIXForm[{0}][{1:X}].ObdelixInject", Text, (int)Handle)))
            {
                bool matchSide;
                int addFormResult, setLatestProcResult;

                if (!fInjected)
                {
                    fInjected = false;
                    matchSide = false;
                    if ((int)ObdelixHandle == 0)
                    {
                        return;
                    }
                    fAppWindow.SetCurrentProcToOldWindowProc();
                    InitFormParamStructure();
                    try
                    {
                        addFormResult = (int)SendMessageToAppWindowWithFormParam((int)SubclassMessages.msgAddForm);
                        if (addFormResult != 77)
                        {
                            SendMessageToAppWindowWithYourMainPos((int)SubclassMessages.msgGetAppWindowPos);
                            // Utils.OrderLayout decides which sides go through msgSetLatestProc:
                            // olVTotal matches Left, Right and Client, and olHTotal matches Top,
                            // Bottom and Client. A matching side first offers its procedure to the
                            // existing chain and installs itself only if the reply is not 77;
                            // every other side installs directly.
                            switch (Utils.OrderLayout)
                            {
                                case OBDELIXOrdersLayout.olVTotal:
                                    if (this.ObdelixLayout == OBDELIXWindowLayout.Left || this.ObdelixLayout == OBDELIXWindowLayout.Right || this.ObdelixLayout == OBDELIXWindowLayout.Client)
                                    {
                                        matchSide = true;
                                    }
                                    break;
                                case OBDELIXOrdersLayout.olHTotal:
                                    if (this.ObdelixLayout == OBDELIXWindowLayout.Bottom || this.ObdelixLayout == OBDELIXWindowLayout.Top || this.ObdelixLayout == OBDELIXWindowLayout.Client)
                                    {
                                        matchSide = true;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            if (matchSide)
                            {
                                // The helper reads the lParam buffer back for msgSetLatestProc, so
                                // fAppWindow.OldWindowProc may be replaced by this call.
                                setLatestProcResult = (int)SendMessageToAppWindowWithOldWindowProc((int)SubclassMessages.msgSetLatestProc, fAppWindow.NewWindowProcPointer);
                                if (setLatestProcResult != 77)
                                {
                                    fAppWindow.SetNewWindowProc();
                                }
                            }
                            else
                            {
                                fAppWindow.SetNewWindowProc();
                            }
                            fInjected = true;
                        }
                    }
                    catch (Exception e)
                    {
                        // On failure the previous procedure is restored and the form marked not
                        // injected before the exception is logged and rethrown.
                        fAppWindow.RestoreOldWindowProc();
                        fInjected = false;
                        Log.AddException(e.Message, "OBDELIXForm.ObdelixInject");
                        throw e;
                    }
                    fAppWindow.ObdelixRefresh();
                }
            }
        }

        /// <summary>
        /// Unregisters with msgDeleteForm and, if injected, unhooks. On a host that does not answer
        /// msgGetContainerForm with 55, the form removes its own procedure when it is still the
        /// current one, or else asks the chain to drop it with msgDelProc. With a 55 reply the hook
        /// is passed on through ObdelixExtract. It ends by clearing fInjected and refreshing the host.
        /// </summary>
        internal void ObdelixReject()
        {
            using (LogIndent indent = new LogIndent(string.Format("OBDELIXForm[{0}][{1:X}].ObdelixReject", Text, (int)Handle)))
            {
                int Index, ContainerResult;
                bool IsClientLayout;

                try
                {
                    InitFormParamStructure();
                    // Captured before the delete message is sent; it stays -1 when there is no
                    // container.
                    Index = -1;
                    if (fContainerForm != null)
                    {
                        Index = fContainerForm.GetIndex(this.FormParam);
                    }
                    SendMessageToAppWindowWithFormParam((int)SubclassMessages.msgDeleteForm);
                    if (fInjected)
                    {
                        ContainerResult = (int)SendMessageToAppWindowWithFormParam((int)SubclassMessages.msgGetContainerForm);
                        IsClientLayout = ContainerResult == 55;
                        if (!IsClientLayout)	// Not client layout.
                        {
                            // The form can restore the old procedure itself only while its own
                            // procedure is the host's current one. It first hands MainPos to the
                            // old procedure with msgSetMainPos, and the call copies any changes
                            // back into fAppWindow.MainPos.
                            if (fAppWindow.CurrentProcEqualMyNewProc())
                            {
                                CallWindowProcWithMainPos(fAppWindow.OldWindowProc, fAppWindow.Handle, (int)SubclassMessages.msgSetMainPos, ref fAppWindow.MainPos);
                                fAppWindow.RestoreOldWindowProc();
                            }
                            else
                            {
                                SendMessageToAppWindowWithOldWindowProc((int)SubclassMessages.msgDelProc, fAppWindow.NewWindowProcPointer);
                            }
                        }
                        else
                        {
                            if (fContainerForm.ListForm.Count > 0)
                            {
                                // An index at or past the end of the list falls back to slot 0.
                                if (Index < fContainerForm.ListForm.Count)
                                {
                                    ObdelixExtract(Index);
                                }
                                else
                                {
                                    ObdelixExtract(0);
                                }
                                // With at most one form left, the list is cleared and the shared
                                // header pane hidden.
                                if (fContainerForm.ListForm.Count <= 1)
                                {
                                    fContainerForm.ListForm.Clear();
                                    fContainerForm.Pane.Hide();
                                }
                            }
                            else
                            {
                                SendMessageToAppWindowWithOldWindowProc((int)SubclassMessages.msgDelProc, fAppWindow.NewWindowProcPointer);
                            }
                        }
                    }
                    fInjected = false;
                    fAppWindow.ObdelixRefresh();
                }
                catch (Exception e)
                {
                    Log.AddException(e.Message, "OBDELIXForm.ObdelixReject");
                    throw e;
                }
            }
        }

        /// <summary>
        /// Hands the host hook to the form stored at index. That form receives this form's
        /// OldWindowProc through msgSetOldProc, which its WndProc stores before replying 77. The
        /// host is then told the new procedure with msgSetNewProc. If that reply is not 77, the new
        /// form's procedure gets MainPos and is written straight into the host's GWL_WNDPROC.
        /// </summary>
        internal void ObdelixExtract(int index)
        {
            try
            {
                // Redraw of the host's parent is locked for the whole handover, and the finally
                // unlocks it even after the early returns below.
                WindowsAPI.APILockWindowUpdate(this.appWindow.Parent);
                if (index < 0) 
                {
                    return; 
                }
                if (fContainerForm.ListForm.Count < index + 1)
                {
                    return; 
                }
                InitFormParamStructure();
                if (fContainerForm.ListForm[index] == null)
                {
                    return;
                }
                ObdelixFormParam Params = (ObdelixFormParam)fContainerForm.ListForm[index];
                int setResult = (int)SendMessageWithNewAndOldWindowProc(Params.FormHandle, (int)SubclassMessages.msgSetOldProc, IntPtr.Zero, ref fAppWindow.OldWindowProc);
                if (setResult == 77)
                {
                    int didResult = (int)SendMessageWithNewAndOldWindowProc(fAppWindow.Handle, (int)SubclassMessages.msgSetNewProc, fAppWindow.NewWindowProcPointer, ref Params.NewWindowProc);
                    if (didResult != 77)
                    {
                        CallWindowProcWithMainPos(Params.NewWindowProc, fAppWindow.Handle, (int)SubclassMessages.msgSetMainPos, ref fAppWindow.MainPos);
                        WindowsAPI.SetWindowLong2CheckUnicode(fAppWindow.Handle, WindowsAPI.GWL_WNDPROC, (uint)(int)Params.NewWindowProc);
                    }
                    // On a 77 reply to msgSetContainer this form is marked not injected, hidden
                    // with HideOfTop, and the container list emptied.
                    int containerResult = (int)SendMessageToAppWindowWithFormParam((int)SubclassMessages.msgSetContainer);
                    if (containerResult == 77)
                    {
                        fInjected = false;
                        HideOfTop();
                        fContainerForm.ListForm.Clear();
                    }
                    fAppWindow.ObdelixRefresh();
                }
            }
            catch (Exception e)
            {
                Log.AddException(e.Message, "OBDELIXForm.ObdelixExtract(" + index.ToString() + ")");
                throw e;
            }
            finally
            {
                WindowsAPI.APILockWindowUpdate(IntPtr.Zero);
            }
        }

        internal void ObdelixSwapWndProc(IntPtr Handle)
        {
        }

        /// <summary>
        /// Gives foreground activation to the host handle captured in Show.
        /// </summary>
        internal void SetFocusToHost()
        {
            WindowsAPI.SetForegroundWindow(fHostHandle);
        }

        /// <summary>
        /// Virtual default returning null; descendants supply the key.
        /// </summary>
        internal virtual RegistryKey ObdelixRegistryKey()
        {
            return null;
        }

        /// <summary>
        /// Virtual default; descendants supply their own layout key name.
        /// </summary>
        internal virtual string ObdelixLayoutKey()
        {
            return "Unknown";
        }

        /// <summary>
        /// Adds WS_CHILD to the live window through WindowsAPI, separately from CreateParams;
        /// SetFormOverlappedStyle removes it.
        /// </summary>
        internal void SetFormChildStyle()
        {
            WindowsAPI.SetWinAPIProperty(ObdelixHandle, WindowsAPI.WindowStyles.WS_CHILD);
        }

        internal void SetFormOverlappedStyle()
        {
            WindowsAPI.UnSetWinAPIProperty(ObdelixHandle, WindowsAPI.WindowStyles.WS_CHILD);
        }

        /// <summary>
        /// Embeds the form using the host description and returns at once if the form is already
        /// visible or injected. It copies the property, works out MainPos from the host window,
        /// prepares the helpers, computes positions, injects, and then shows the window, splitter
        /// and header. fVisible is set whether or not the host accepted the form.
        /// </summary>
        internal void Show(AppWindowProperty appWindowProperty)
        {
            using (LogEvent Evt = new LogEvent(string.Format("OBDELIXForm[{0}][{1:X}].Show", Text, (int)Handle)))
            {
                WindowsAPI.RECT windowRect;
                Point screenPoint;
                Point screenPoint2;
                try
                {
                    if (fVisible || fInjected)
                    {
                        Log.AddWarning("return: fVisible = " + fVisible.ToString() + " fInjected = " + fInjected.ToString());
                        return;
                    }
                    Utils.CopyAppWindowProperty(ref fAppWindowProperty, appWindowProperty);
                    // The client-layout instance ignores the requested layout.
                    fObdelixLayout = (OBDELIXWindowLayout)fAppWindowProperty.Layout;
                    if (IsClientLayout) fObdelixLayout = OBDELIXWindowLayout.Client;
                    fItemType = fAppWindowProperty.ItemType;
                    fHostHandle = fAppWindowProperty.HostHandle;
                    fHostVersion = fAppWindowProperty.HostVersion;
                    fContainerType = fAppWindowProperty.ContainerType;
                    // Any nonzero splitter value becomes 2, so fSplitterStyle holds only 0 or 2.
                    fSplitterStyle = fAppWindowProperty.Splitter;
                    if (fSplitterStyle != 0)
                    {
                        fSplitterStyle = 2;
                    }
                    fEmulateWindow = fAppWindowProperty.EmulateWindowHandle;
                    AlwaysShowHeader = fAppWindowProperty.AlwaysShowHeader;
                    CloseButtonOnHeader = fAppWindowProperty.CloseButton;
                    // A positive emulated handle replaces the real host window as the window to
                    // hook and measure.
                    if ((int)fAppWindowProperty.EmulateWindowHandle > 0)
                    {
                        Log.AddMessage("EmulateWindowHandle " + fAppWindowProperty.EmulateWindowHandle.ToString());
                        fAppWindow.Handle = fAppWindowProperty.EmulateWindowHandle;
                        fAppWindow.Parent = WindowsAPI.GetParent(fAppWindowProperty.EmulateWindowHandle);
                    }
                    else
                    {
                        fAppWindow.Handle = fAppWindowProperty.WindowHandle;
                        fAppWindow.Parent = WindowsAPI.GetParent(fAppWindowProperty.WindowHandle);
                    }
                    // An empty caption keeps the form's current text.
                    if (fAppWindowProperty.Caption != string.Empty)
                    {
                        this.Text = fAppWindowProperty.Caption;
                    }
                    this.VOffset = fAppWindowProperty.Offset;
                    // MainPos is the host rectangle in its parent's client coordinates, with each
                    // corner converted separately. Example: screen rect (100,50)-(900,650) with
                    // the parent's client origin at screen (90,20) gives x=10, y=30, cx=800,
                    // cy=600. Clearing flags keeps the first RecalcScreenPosition from being a
                    // headerAll pass.
                    WindowsAPI.GetWindowRect(fAppWindow.Handle, out windowRect);
                    screenPoint = new Point(windowRect.Left, windowRect.Top);
                    WindowsAPI.ScreenToClient(fAppWindow.Parent, ref screenPoint);
                    windowRect.Top = screenPoint.Y;
                    windowRect.Left = screenPoint.X;
                    screenPoint2 = new Point(windowRect.Right, windowRect.Bottom);
                    WindowsAPI.ScreenToClient(fAppWindow.Parent, ref screenPoint2);
                    windowRect.Bottom = screenPoint2.Y;
                    windowRect.Right = screenPoint2.X;
                    fAppWindow.MainPos.cx = windowRect.Right - windowRect.Left;
                    fAppWindow.MainPos.cy = windowRect.Bottom - windowRect.Top;
                    fAppWindow.MainPos.x = windowRect.Left;
                    fAppWindow.MainPos.y = windowRect.Top;
                    fAppWindow.MainPos.flags = 0;
                    // Helpers receive the host version, item type and host handle before any
                    // layout or drawing.
                    fTheme.Initialize(fHostVersion, fItemType, fHostHandle);
                    fContainerForm.Pane.Initialize(fHostVersion, fItemType, fHostHandle);
                    fSplitter.Initialize(fHostVersion, fItemType, fHostHandle);
                    Log.AddMessage("FormRegion.Initialize");
                    FormRegion.Initialize();
                    // In splitter mode the remembered FormRegion size becomes the starting width
                    // or height.
                    if (!EnableSize)
                    {
                        switch (ObdelixLayout)
                        {
                            case OBDELIXWindowLayout.Left:
                            case OBDELIXWindowLayout.Right:
                                UserWidth = FormRegion.Size;
                                break;
                            case OBDELIXWindowLayout.Top:
                            case OBDELIXWindowLayout.Bottom:
                                UserHeight = FormRegion.Size;
                                break;
                            case OBDELIXWindowLayout.Dialog:
                                break;
                        }
                    }
                    Log.AddMessage("RecalcScreenPosition");
                    // Positions are computed before ObdelixInject; ObdelixInject may then refresh MainPos
                    // from the host.
                    RecalcScreenPosition();
                    Log.AddMessage("ObdelixInject");
                    ObdelixInject();
                    fVisible = true;
                    if (fInjected)
                    {
                        Log.AddMessage("Injected");
                        // A form collapsed in splitter mode is injected but not shown, and only
                        // its splitter appears.
                        if (FormRegion.State != ObdelixRegionState.ssMinimize || this.EnableSize)
                        {
                            WindowsAPI.SetParent(this.ObdelixHandle, fAppWindow.Parent);
                            if (this.PositionInZOrder != IntPtr.Zero)
                                WindowsAPI.SetWindowPosAndRestoreStyle(this.ObdelixHandle, this.PositionInZOrder, 0, 0, 0, 0, WindowsAPI.SWP_NOSIZE | WindowsAPI.SWP_NOMOVE | WindowsAPI.SWP_NOACTIVATE);
                            if (!WindowsAPI.IsWindowVisible(this.ObdelixHandle))
                            {
                                base.Visible = true;
                            }
                            DoActivated();
                        }
                        if (fContainerForm != null)
                        {
                            if (fContainerForm.ListForm.Count >= MinFormOnContainerWhenShowHeader)
								fContainerForm.Pane.Show();
                        }
                        // The splitter is shown even for a collapsed form.
                        if (fSplitter != null)
                            fSplitter.Show();
                    }
                }
                catch (Exception e)
                {
                    Log.AddException(e.Message, "OBDELIXForm.Show(AppWindowProperty)");
                    throw e;
                }
            }
        }

        /// <summary>
        /// Copies the stored property into the caller's structure.
        /// </summary>
        internal void SetAppWindowProperty(ref AppWindowProperty appWindowProperty)
        {
            Utils.CopyAppWindowProperty(ref appWindowProperty, fAppWindowProperty);
        }

        /// <summary>
        /// Shows an injected form again without touching the hook. It reparents into the host's
        /// parent, restores the z-order, shows the window and raises Activated only if it was
        /// hidden, brings back the splitter and header, then stores size and state.
        /// </summary>
        internal void ShowOnTop()
        {
            try
            {
                WindowsAPI.SetParent(this.ObdelixHandle, fAppWindow.Parent);
                if (PositionInZOrder != IntPtr.Zero)
                    WindowsAPI.SetWindowPosAndRestoreStyle(this.ObdelixHandle, this.PositionInZOrder, 0, 0, 0, 0, WindowsAPI.SWP_NOSIZE | WindowsAPI.SWP_NOMOVE | WindowsAPI.SWP_NOACTIVATE);
                if (!WindowsAPI.IsWindowVisible(this.ObdelixHandle))
                {
                    base.Show();
                    DoActivated();
                }
                if (fSplitter != null)
                    fSplitter.Show();
                if (fContainerForm != null)
                {
                    if (fContainerForm.ListForm.Count >= MinFormOnContainerWhenShowHeader)
                        fContainerForm.Pane.Show();
                }
                RegionParamStore();
            }
            catch (Exception e)
            {
                Log.AddException(e.Message, "OBDELIXForm.ShowOnTop");
                throw e;
            }
        }

        /// <summary>
        /// Saves size and state through FormRegion.Store, but only while injected, so it must run
        /// before ObdelixReject clears fInjected, as Hide does. Splitter mode stores UserWidth or
        /// UserHeight; otherwise the existing FormRegion.Size is stored again with the current
        /// state. Client and Dialog store nothing.
        /// </summary>
        internal void RegionParamStore()
        {
            if (fInjected)
            {
                if (this.EnableSize)
                {
                    this.FormRegion.Store(this.FormRegion.Size, this.FormRegion.State);
                }
                else
                {
                    switch (this.ObdelixLayout)
                    {
                        case OBDELIXWindowLayout.Left:
                        case OBDELIXWindowLayout.Right:
                            this.FormRegion.Store(this.UserWidth, this.FormRegion.State);
                            break;
                        case OBDELIXWindowLayout.Top:
                        case OBDELIXWindowLayout.Bottom:
                            this.FormRegion.Store(this.UserHeight, this.FormRegion.State);
                            break;
                        case OBDELIXWindowLayout.Client:
                        case OBDELIXWindowLayout.Dialog:
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the window but keeps the hook and fVisible. The splitter stays up for a collapsed
        /// injected form so that it remains on screen. Finally the window is detached from the
        /// host's parent.
        /// </summary>
        internal void HideOfTop()
        {
            try
            {
                this.DoDeactivate();
                base.Hide();
                if (Splitter != null)
                {
                    if (FormRegion.State != ObdelixRegionState.ssMinimize || !fInjected)
                    {
                        this.Splitter.Hide();
                    }
                }
                if (fContainerForm != null)
                {
                    fContainerForm.Pane.Hide();
                }
                this.RegionParamStore();
                WindowsAPI.SetParent(this.ObdelixHandle, IntPtr.Zero);
            }
            catch (Exception e)
            {
                Log.AddException(e.Message, "OBDELIXForm.HideOfTop");
                throw e;
            }
        }

        /// <summary>
        /// Toggles between collapsed, hidden with HideOfTop, and normal, shown with ShowOnTop, then
        /// refreshes the host window.
        /// </summary>
        internal void SetFormRegionState()
        {
            if (FormRegion.State != ObdelixRegionState.ssMinimize)
            {
                FormRegion.State = ObdelixRegionState.ssMinimize;
                this.HideOfTop();
            }
            else
            {
                FormRegion.State = ObdelixRegionState.ssNormal;
                this.ShowOnTop();
            }
            this.appWindow.ObdelixRefresh();
        }

        internal ObdelixFormRegion FormRegion
        {
            get
            {
                return this.fFormRegion;
            }
        }

        internal AppWindow appWindow
        {
            get
            {
                return this.fAppWindow;
            }
        }

        internal int ItemType
        {
            get
            {
                return fItemType;
            }
        }

        internal ObdelixSplitter Splitter
        {
            get
            {
                return fSplitter;
            }
        }

        internal int HostVersion
        {
            get
            {
                return this.fHostVersion;
            }
        }

        internal ObdelixContainer ContainerForm
        {
            get
            {
                return this.fContainerForm;
            }
        }

        internal OBDELIXWindowLayout ObdelixLayout
        {
            get
            {
                return this.fObdelixLayout;
            }
        }

        /// <summary>
        /// While injected, the host sets the cross dimension, which is read back from the real
        /// window rectangle. The docking dimension goes into UserWidth or UserHeight when
        /// EnableSize is true, and is otherwise pinned to the current size. When not injected, both
        /// sizes are recorded if EnableSize is true.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (!this.DesignMode)
            {
                if (fInjected)
                {
                    int bottomHole = 0;
                    WindowsAPI.RECT lpRectObdelix;
                    WindowsAPI.GetWindowRect(this.ObdelixHandle, out lpRectObdelix);
                    if (ContainerForm.ListForm.Count >= MinFormOnContainerWhenShowHeader)
                    {
                        bottomHole = ContainerForm.Pane.HeaderHeight;
                    }
                    switch (this.fObdelixLayout)
                    {
                        case OBDELIXWindowLayout.Left:
                        case OBDELIXWindowLayout.Right:
                            height = lpRectObdelix.Bottom - lpRectObdelix.Top;
                            if (EnableSize)
                                UserWidth = width;
                            else
                                width = lpRectObdelix.Right - lpRectObdelix.Left;
                            break;
                        case OBDELIXWindowLayout.Top:
                        case OBDELIXWindowLayout.Bottom:
                            width = lpRectObdelix.Right - lpRectObdelix.Left;
                            // The header height is added back because RecalcScreenPosition
                            // subtracts it again. Example: header 20 and requested height 180 give
                            // UserHeight 200, and the next pass yields cy 180 below the header.
                            if (EnableSize)
                                UserHeight = height + bottomHole;
                            else
                                height = lpRectObdelix.Bottom - lpRectObdelix.Top;
                            break;
                        case OBDELIXWindowLayout.Client:
                        case OBDELIXWindowLayout.Dialog:
                            break;
                    }
                }
                else
                {
                    if (EnableSize)
                    {
                        UserWidth = width;
                        UserHeight = height;
                    }
                }
            }
            base.SetBoundsCore(x, y, width, height, specified);
            if (!this.DesignMode)
            {
                // After an accepted resize, the host is refreshed so the space it leaves can
                // follow.
                if (fInjected && EnableSize)
                {
                    fAppWindow.ObdelixRefresh();
                }
            }
        }

        /// <summary>
        /// Marshals FormParam together with the container's form list, sends Msg to the host window
        /// with it as lParam, and frees both buffers before returning. For msgSetContainer it also
        /// passes region state and size as wParam, sent after msgGetTypeSubclass with no arguments.
        /// </summary>
        internal IntPtr SendMessageToAppWindowWithFormParam(int Msg)
        {
            IntPtr Result = System.IntPtr.Zero;
            FormParam.List = ObdelixMarshal.NewPtrForObdelixFormParamArray(fContainerForm.ListForm);
            FormParam.Count = fContainerForm.ListForm.Count;
            IntPtr PtrParams = ObdelixMarshal.NewPtr(FormParam);
            if (Msg == (int)SubclassMessages.msgSetContainer)
            {
                ObdelixRegionParam ARegion;
                ARegion = new ObdelixRegionParam();
                ARegion.State = FormRegion.State;
                ARegion.Size = FormRegion.Size;
                // In splitter mode the size sent is UserWidth or UserHeight rather than
                // FormRegion.Size.
                if (!EnableSize)
                {
                    switch (ObdelixLayout)
                    {
                    case OBDELIXWindowLayout.Left:
                    case OBDELIXWindowLayout.Right:
                        ARegion.Size = UserWidth;
                        break;
                    case OBDELIXWindowLayout.Top:
                    case OBDELIXWindowLayout.Bottom:
                        ARegion.Size = UserHeight;
                        break;
                    case OBDELIXWindowLayout.Dialog:
                        break;
                    }
                }
                IntPtr PtrARegion = Marshal.AllocHGlobal(Marshal.SizeOf(ARegion));
                Marshal.StructureToPtr(ARegion, PtrARegion, false);
                if (Msg == (int)SubclassMessages.msgSetContainer)
                {
                    WindowsAPI.SendMessage(fAppWindow.Handle, (int)SubclassMessages.msgGetTypeSubclass, IntPtr.Zero, IntPtr.Zero);
                }
                Result = WindowsAPI.SendMessage(fAppWindow.Handle, Msg, PtrARegion, PtrParams);
                if (PtrARegion != System.IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(PtrARegion);
                }
            }
            else
            {
                Result = WindowsAPI.SendMessage(fAppWindow.Handle, Msg, System.IntPtr.Zero, PtrParams);
            }
            Marshal.FreeHGlobal(FormParam.List);
            Marshal.FreeHGlobal(PtrParams);
            return Result;
        }

        internal IntPtr SendMessageToAppWindowWithYourMainPos(int Msg)
        {
            // The host may write into the buffer, which is read back into MainPos and freed in the
            // finally.
            IntPtr Ptr = ObdelixMarshal.NewPtr(fAppWindow.MainPos);
            IntPtr Result = System.IntPtr.Zero;
            try
            {
                Result = WindowsAPI.SendMessage(fAppWindow.Handle, Msg, System.IntPtr.Zero, Ptr);
                fAppWindow.MainPos = ObdelixMarshal.PtrToWINDOWPOS(Ptr);
            }
            finally
            {
                Marshal.FreeHGlobal(Ptr);
            }
            return Result;
        }

        /// <summary>
        /// Each pointer travels in a one-pointer buffer: wParam holds NewWindowProc and lParam
        /// OldWindowProc. Only msgSetLatestProc reads the lParam buffer back into
        /// fAppWindow.OldWindowProc.
        /// </summary>
        internal IntPtr SendMessageToAppWindowWithOldWindowProc(int Msg, IntPtr NewWindowProc)
        {
            IntPtr PtrOldWinProc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            Marshal.WriteIntPtr(PtrOldWinProc, fAppWindow.OldWindowProc);
            IntPtr PtrNewWinProc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            Marshal.WriteIntPtr(PtrNewWinProc, NewWindowProc);
            IntPtr Result = WindowsAPI.SendMessage(fAppWindow.Handle, Msg, PtrNewWinProc, PtrOldWinProc);
            if (Msg == (int)SubclassMessages.msgSetLatestProc)
            {
                fAppWindow.OldWindowProc = Marshal.ReadIntPtr(PtrOldWinProc);
            }
            Marshal.FreeHGlobal(PtrOldWinProc);
            Marshal.FreeHGlobal(PtrNewWinProc);
            return Result;
        }

        /// <summary>
        /// Asks the host for the stored region of the current layout, passed in lParam. ARegion is
        /// overwritten only on a 77 reply; otherwise the caller's value is left as it was.
        /// </summary>
        internal IntPtr SendMessageToAppWindowWithYourRegionSize(ref ObdelixRegionParam ARegion)
        {
            IntPtr PtrARegion = Marshal.AllocHGlobal(Marshal.SizeOf(ARegion));
            IntPtr Result = System.IntPtr.Zero;
            try
            {
                Result = WindowsAPI.SendMessage(fAppWindow.Handle, (int)SubclassMessages.msgGetRegionParam, PtrARegion, (IntPtr)(int)fObdelixLayout);
                if ((int)Result == 77)
                {
                    ARegion = (ObdelixRegionParam)Marshal.PtrToStructure(PtrARegion, typeof(ObdelixRegionParam));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(PtrARegion);
            }
            return Result;
        }

        /// <summary>
        /// Same buffer scheme sent to any receiver, but OldWindowProc is always read back, so the
        /// receiver can replace it.
        /// </summary>
        internal IntPtr SendMessageWithNewAndOldWindowProc(IntPtr ReceiverHandle, Int32 Msg, IntPtr NewWindowProc, ref IntPtr OldWindowProc)
        {
            IntPtr PtrOldWinProc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            Marshal.WriteIntPtr(PtrOldWinProc, OldWindowProc);
            IntPtr PtrNewWinProc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            Marshal.WriteIntPtr(PtrNewWinProc, NewWindowProc);
            IntPtr Result = WindowsAPI.SendMessage(ReceiverHandle, Msg, PtrNewWinProc, PtrOldWinProc);
            OldWindowProc = Marshal.ReadIntPtr(PtrOldWinProc);
            Marshal.FreeHGlobal(PtrOldWinProc);
            Marshal.FreeHGlobal(PtrNewWinProc);
            return Result;
        }

        /// <summary>
        /// Uses CallWindowProc to call one particular window procedure directly instead of sending
        /// to the host's current one. winPos is passed by pointer and copied back afterwards.
        /// </summary>
        internal void CallWindowProcWithMainPos(IntPtr winProc, IntPtr handle, Int32 Msg, ref WindowsAPI.WINDOWPOS winPos)
        {
            IntPtr Ptr = ObdelixMarshal.NewPtr(winPos);
            try
            {
                WindowsAPI.CallWindowProc(winProc, handle, Msg, System.IntPtr.Zero, Ptr);
                winPos = ObdelixMarshal.PtrToWINDOWPOS(Ptr);
            }
            finally
            {
                Marshal.FreeHGlobal(Ptr);
            }
        }

        #region Focus Control
        /// <summary>
        /// Focus rectangles are always drawn, even when focus did not come from the keyboard.
        /// </summary>
        protected override bool ShowFocusCues
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Follows ActiveControl down through nested containers to the control that has focus, at
        /// most 20 levels deep. A non-container, a container without children, or the depth limit
        /// ends the walk at the current control, and a null ActiveControl yields null. Example:
        /// form, then UserControl, then TextBox returns the TextBox.
        /// </summary>
        private Control GetUpperControl(Control SendControl, ref int maxLoop)
        {
            if ((SendControl is ContainerControl) && (SendControl.Controls.Count > 0) && maxLoop < 20)
            {
                ContainerControl cControl = SendControl as ContainerControl;
                if (cControl != null)
                {
                    maxLoop++;
                    return GetUpperControl(cControl.ActiveControl, ref maxLoop);
                }
                else
                    return null;
            }
            else
            {
                return SendControl;
            }
        }
        #endregion

        /// <summary>
        /// Empty hooks for descendants: enter and leave come from InstanceFocused, and post data
        /// from the obdelixPostMessageCmd command.
        /// </summary>
        internal virtual void OnOBDELIXEnter() { }
        internal virtual void OnOBDELIXLeave() { }
        internal virtual void OnOBDELIXPostMessageReceived(IntPtr wParam, IntPtr lParam) { }

        /// <summary>
        /// Packs the two values with Utils.SendMessageCluster addressed to this form's handle;
        /// DoReceiveObdelixPostMessageCluster unpacks them on receipt.
        /// </summary>
        internal void OBDELIXPostMessage(IntPtr wParam, IntPtr lParam)
        {
            Utils.SendMessageCluster(this.Handle, wParam, lParam);
        }

        internal void DoReceiveObdelixPostMessageCluster(Message msg)
        {
            IntPtr wParam, lParam;
            Utils.ReceiveMessageCluster(msg, out wParam, out lParam);
            this.OnOBDELIXPostMessageReceived(wParam, lParam);
        }

        /// <summary>
        /// Calls this class's virtual Hide rather than Form.Hide; the Visible setter and the
        /// obdelixHideForm command both arrive here.
        /// </summary>
        internal virtual void HideByManager()
        {
            this.Hide();
        }

        /// <summary>
        /// Also updates the caption stored for this form in the container, outside design mode.
        /// </summary>
        internal virtual void SetText(string value)
        {
            base.Text = value;
            if (!this.DesignMode)
            {
                if (fContainerForm != null)
                    fContainerForm.SetItemCaption(FormParam, value);
            }
        }

        internal virtual void DoAppWindowProcessWM_PARENTNOTIFY(IntPtr hwnd, int uMsg, IntPtr wParam, IntPtr lParam)
        {

        }

        /// <summary>
        /// Handles border sizing and painting, and the private commands sent by other forms and the
        /// host, before anything reaches the base form. Most private messages return without
        /// calling the base form.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (!DesignMode)
            {
                try
                {
                    switch (m.Msg)
                    {
                        case WindowsAPI.WM_NCPAINT:
                            base.WndProc(ref m);
                            DrawBorder();
                            return;
                        case WindowsAPI.WM_NCCALCSIZE:

                            // Only a nonzero wParam means lParam points to NCCALCSIZE_PARAMS. Its
                            // first rectangle, the proposed client area, shrinks on each flagged
                            // side so the border painted in WM_NCPAINT lies outside it. Example:
                            // BorderSize 1 on all four sides turns a 200×100 window into a 198×98
                            // client area.
                            if (m.WParam.ToInt32() > 0)
                            {
                                base.WndProc(ref m);
                                WindowsAPI.NCCalcSizePARAM ncCalcSizeParams = (WindowsAPI.NCCalcSizePARAM)Marshal.PtrToStructure(m.LParam, typeof(WindowsAPI.NCCalcSizePARAM));
                                if (((int)this.BorderSides & (int)ObdelixBorderSides.bsLeft) != 0)
                                    ncCalcSizeParams.rect0.Left += BorderSize;
                                if (((int)this.BorderSides & (int)ObdelixBorderSides.bsTop) != 0)
                                    ncCalcSizeParams.rect0.Top += BorderSize;
                                if (((int)this.BorderSides & (int)ObdelixBorderSides.bsRight) != 0)
                                    ncCalcSizeParams.rect0.Right -= BorderSize;
                                if (((int)this.BorderSides & (int)ObdelixBorderSides.bsBottom) != 0)
                                    ncCalcSizeParams.rect0.Bottom -= BorderSize;
                                Marshal.StructureToPtr(ncCalcSizeParams, m.LParam, false);
                                return;
                            }
                            break;
                        case WindowsAPI.WM_THEMECHANGED:
                            // The theme is refreshed, then the message still goes on to the base
                            // form.
                            this.fTheme.ObdelixRefresh();
                            break;
                        case WindowsAPI.WM_NCHITTEST:
                            break;
                    }
                    // WM_ENDSESSION is logged and kept from the base form.
                    if (m.Msg == WindowsAPI.WM_ENDSESSION)
                    {
                        Log.AddMessage("OBDELIXForm.WndProc.WM_ENDSESSION");
                        return;
                    }
					// Sent by another form's ObdelixExtract: lParam points to a procedure pointer that
					// becomes this form's OldWindowProc, and ObdelixExtract checks the 77 reply before
					// it continues.
					if (m.Msg == (int)SubclassMessages.msgSetOldProc)
					{
						this.fAppWindow.OldWindowProc = Marshal.ReadIntPtr(m.LParam);
						m.Result = (IntPtr)77;
						return;
					}
                    // The command code arrives in wParam, and no command reaches the base form.
                    // The focused control is found first for the key emulation case.
                    if (m.Msg == (int)SubclassMessages.msgObdelixCommand)
                    {
                        int maxLoop = 0;
                        Control executeControl = GetUpperControl(this.ActiveControl, ref maxLoop);
                        switch ((ObdelixCommand)(int)m.WParam)
                        {
							case ObdelixCommand.obdelixPostMessageCmd:
								this.DoReceiveObdelixPostMessageCluster(m);
								return;
							case ObdelixCommand.obdelixSetFocus:
								// A nonzero lParam is the handle of a control to focus; otherwise
								// the form's active control gets focus.
								if (m.LParam != IntPtr.Zero)
								{
									Control focusControl;
									focusControl = Control.FromHandle(m.LParam);
									if (focusControl != null)
										focusControl.Focus();
								}
								else
								{
									if (this.ActiveControl != null)
										this.ActiveControl.Focus();
								}
								break;
							// lParam points to a Message structure. If the focused control
							// consumes it in PreProcessMessage the reply is 77; otherwise the
							// result is left unchanged.
							case ObdelixCommand.obdelixEmulateKey:
								Message msgEmulate = (Message)Marshal.PtrToStructure(m.LParam, typeof(Message));

								if (executeControl != null)
								{
									if (executeControl.PreProcessMessage(ref msgEmulate))
									{
										m.Result = (IntPtr)77;
									}
								}
								break;
							case ObdelixCommand.obdelixFormFocused:
								// A nonzero lParam means focused; InstanceFocused ignores repeats.
								this.InstanceFocused = Convert.ToBoolean((int)m.LParam);
								break;
							case ObdelixCommand.obdelixHideForm:
								this.HideByManager();
								break;
							default:
								break;
						}
						return;
					}
					if (m.Msg == (int)SubclassMessages.msgExistServiceForm)
					{
						// Only a client-layout instance replies 77, and the message goes no
						// further either way.
						if (this.IsClientLayout)
							m.Result = (IntPtr)77;
						return;
					}
                }
                catch (Exception e)
                {
                    // The exception is logged with the message and parameters, the result zeroed,
                    // and the exception rethrown.
                    Log.AddException(e.Message, string.Format("OBDELIXForm.WndProc({0:x}; {1:x}; {2:x})", m.Msg, (int)m.WParam, (int)m.LParam));
                    m.Result = IntPtr.Zero;
                    throw e;
                }
            }
			base.WndProc(ref m);
		}

		/// <summary>
		/// Displays the form.
		/// </summary>
		[System.ComponentModel.Description("This method should be overridden by the descendants of the class.")]
		virtual public new void Show()
		{
			// Logs a warning only. Descendants override this, and the Visible setter calls it to
			// show the form.
			Log.AddWarning("OBDELIXForm.Show could not be called.");
		}

		/// <summary>
		/// Places the form on top of form instances in the current layout.
		/// </summary>
		[System.ComponentModel.Description("Places the form on top of form instances in the current layout.")]
		virtual public new void Activate()
		{
			if (!this.DesignMode)
			{
				// When not injected, the host is asked with msgSetActivate and the form is
				// activated only on a 77 reply. When injected, a collapsed form is set back to
				// normal and shown while the host's drawing is locked, so the host redraws once at
				// unlock.
				if (!this.fInjected)
				{
					this.InitFormParamStructure();
					int setActivateResult = (int)this.SendMessageToAppWindowWithFormParam((int)SubclassMessages.msgSetActivate);
					if (setActivateResult == 77)
					{
						base.Activate();
					}
				}
				else
				{
					if (this.FormRegion.State != ObdelixRegionState.ssNormal)
					{
						WindowsAPI.APILockWindowUpdate(this.fHostHandle);
						try
						{
							this.FormRegion.State = ObdelixRegionState.ssNormal;
							this.ShowOnTop();
							this.fAppWindow.ObdelixRefresh();
						}
						finally
						{
							WindowsAPI.APILockWindowUpdate(IntPtr.Zero);
						}
					}
				}
			}
		}

		/// <summary>
		/// Hides the form.
		/// </summary>
		[System.ComponentModel.Description("Hides the form.")]
		virtual public new void Hide()
		{
			LogIndent indent;
			// Undoes Show: it stores size and state while still injected and unhooks with
			// ObdelixReject. It hides splitter and header, raises Deactivate while fVisible is still
			// true, then hides and detaches the window. When the form is not visible it only logs.
			indent = new LogIndent(string.Format("OBDELIXForm[{0}][{1:X}].Hide", Text, (int)Handle));
			try
			{
				if (this.DesignMode)
				{
					base.Hide();
					return;
				}
				if (!fVisible)
				{
					Log.AddWarning("OBDELIXForm.Hide !fVisible");
					if (Injected)
					{
						Log.AddWarning("OBDELIXForm.Hide Injected");
					}
					return;
				}
				this.RegionParamStore();
				this.ObdelixReject();
				if (this.Splitter != null)
				{
					this.Splitter.Hide();
				}
				if (fContainerForm != null)
				{
					fContainerForm.Pane.Hide();
				}
				// Skipped for a form collapsed in splitter mode; DoDeactivate's own flag still
				// stops an unmatched event.
				if (FormRegion.State != ObdelixRegionState.ssMinimize || this.EnableSize)
					this.DoDeactivate();
				base.Hide();
				fVisible = false;
				WindowsAPI.SetParent(this.ObdelixHandle, IntPtr.Zero);
			}
			catch (Exception e)
			{
				Log.AddException(e.Message, "OBDELIXForm.Hide");
				throw e;
			}
			finally
			{
				if (indent != null) indent.Dispose();
			}
		}

		/// <summary>
		/// Gets or sets the text associated with this form.
		/// </summary>
		[System.ComponentModel.Description("Gets or sets the text associated with this form.")]
		public new string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Routed through SetText so the container's caption stays in step.
				SetText(value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the form is embedded.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Description("Gets or sets a value indicating whether the form is embedded.")]
		new public bool Visible
		{
			get
			{
				return this.fVisible;
			}
			set
			{
				// An unchanged value does nothing. In design mode or under LockVisible only the
				// flag changes; otherwise true calls the virtual Show() and false calls
				// HideByManager.
				if (this.fVisible != value)
				{
					if (this.DesignMode)
					{
						this.fVisible = value;
					}
					else if (this._lockVisible)
					{
						this.fVisible = value;
					}
					else
					{
						if (value)
						{
							this.Show();
						}
						else
						{
							HideByManager();
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets a boolean value indicating whether the form is on top of the set of OBDELIXForm instances in the current layout.
		/// </summary>
		[System.ComponentModel.Description("Gets a boolean value indicating whether the form is on top of the set of OBDELIXForm instances in the current layout.")]
		[System.ComponentModel.Browsable(false)]
		public bool Active
		{
            get
            {
                // True only when injected, the window is really visible, and the form is not
                // collapsed in splitter mode.
                return this.fInjected &&
                       WindowsAPI.IsWindowVisible(this.ObdelixHandle) &&
                       (FormRegion.State != ObdelixRegionState.ssMinimize || this.EnableSize);
            }
		}

		/// <summary>
		/// Occurs when the form becomes placed on top of the set of OBDELIXForm instances in the current layout.
		/// </summary>
		[System.ComponentModel.Description("Occurs when the form becomes placed on top of the set of OBDELIXForm instances in the current layout.")]
		[System.ComponentModel.Category("Add-in Express")]
		public event System.EventHandler Activated
		{
			// Synchronized accessors lock on the instance, so handlers added or removed from
			// several threads are not lost.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.activatedHandlers += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.activatedHandlers -= value;
			}
		}
		
		/// <summary>
		/// Occurs when the form is moved from the top of the set of OBDELIXForm instances in the current layout.
		/// </summary>
		[System.ComponentModel.Description("Occurs when the form is moved from the top of the set of OBDELIXForm instances in the current layout.")]
		[System.ComponentModel.Category("Add-in Express")]
		public event System.EventHandler Deactivate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.deactivateHandlers += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.deactivateHandlers -= value;
			}
		}
		
		/// <summary>
		/// Copy of fVisible taken when LockVisible is set and written back when it is cleared.
		/// </summary>
		internal bool UserVisible = false;
        internal int fItemType;
        internal int fContainerType;
        internal int fHostVersion;
        /// <summary>
        /// 0 or 2: set from the host property in Show and forced to 0 by Client layout.
        /// </summary>
        internal int fSplitterStyle;
        internal ObdelixSplitter fSplitter;
		[ComVisible(false)]
		private delegate void BeforeFormActivate_EventHandler();
        /// <summary>
        /// Visibility reported by Visible. Show sets it after injection and Hide clears it;
        /// HideOfTop changes the real window visibility without touching it.
        /// </summary>
        internal bool fVisible;        
		internal FormWindowState fWindowState;
        /// <summary>
        /// Vertical offset from the host property; Left and Right panes start this many pixels
        /// lower and are that much shorter.
        /// </summary>
        internal int VOffset;
        /// <summary>
        /// Requested height for Top and Bottom panes and width for Left and Right panes, before the
        /// clamps in RecalcScreenPosition. Splitter deltas and SetBoundsCore update them.
        /// </summary>
        internal int UserHeight;
        internal int UserWidth;
        internal ObdelixContainer fContainerForm;
        /// <summary>
        /// Description of this form sent with most host messages; InitFormParamStructure fills it
        /// again before each use.
        /// </summary>
        internal ObdelixFormParam FormParam;
        internal ObdelixTheme fTheme;
        internal ObdelixFormRegion fFormRegion;
        /// <summary>
        /// Set true by CreateInstanceForClientLayout; such an instance always uses Client layout
        /// and answers msgExistServiceForm with 77.
        /// </summary>
        protected bool fIsClientLayout = false;

        internal bool IsClientLayout
        {
            get
            {
                return this.fIsClientLayout; 
            }
        }

        private bool _lockVisible = false;
        private IntPtr _obdelixHandle = IntPtr.Zero;

        internal IntPtr ObdelixHandle
        {
            get
            {
                // Caches the window handle on first use. Initialize clears the cache and reads it
                // again, and reading Handle creates the window if it does not exist yet.
                if (this._obdelixHandle == IntPtr.Zero)
                {
                    this._obdelixHandle = this.Handle;
                }
                return this._obdelixHandle;
            }
        }

        /// <summary>
        /// Builds an OBDELIXOlServiceForm, marks it as the client-layout instance with Client layout,
        /// and initializes it.
        /// </summary>
        internal static OBDELIXForm CreateInstanceForClientLayout()
        {
            OBDELIXForm form = new OBDELIXOlServiceForm();
            form.fIsClientLayout = true;
            form.fObdelixLayout = OBDELIXWindowLayout.Client;
            form.Initialize();
            return form;
        }

        /// <summary>
        /// Resets the runtime flags, detaches the window from any parent, creates the helpers and
        /// gives the handle to fAppWindow. Show depends on these helpers, so this must run first;
        /// design mode skips all of it.
        /// </summary>
        internal void Initialize()
        {
            if (!DesignMode)
            {
                this.fSplitterStyle = 0;
                this.fInjected = false;
                this._obdelixHandle = IntPtr.Zero;
                base.Visible = false;
                this.fVisible = false;
                this._lockVisible = false;
                UserVisible = this.fVisible;
                this.ActivateEventFlag = false;
                this.WindowState = FormWindowState.Normal;
                this.fWindowState = FormWindowState.Normal;
                this.FormBorderStyle = FormBorderStyle.None;
                WindowsAPI.SetParent(this.ObdelixHandle, IntPtr.Zero);
                this.CreateObdelixObjectInstances();
                this.fAppWindow.SetAddress(this.ObdelixHandle);
            }
        }

        private bool fInstanceFocused = false;
        #region internal fields
        /// <summary>
        /// True while this form's procedure is hooked into the host: ObdelixInject sets it, and
        /// ObdelixReject or ObdelixExtract clears it.
        /// </summary>
        internal bool fInjected;
        internal AppWindow fAppWindow;
        internal AppWindowProperty fAppWindowProperty;	//	Application window properties.
        internal IntPtr fHostHandle;
        /// <summary>
        /// Copy of the emulated handle from the host property, set in Show.
        /// </summary>
        internal IntPtr fEmulateWindow;
        /// <summary>
        /// Layout copied from the host property in Show, or Client for the client-layout instance.
        /// </summary>
        internal OBDELIXWindowLayout fObdelixLayout;
        private CreateParams fCreateParams = new CreateParams();

        #endregion


        /// <summary>
        /// Runs the designer setup only; Initialize prepares the runtime state.
        /// </summary>
        public OBDELIXForm()
		{
			InitializeComponent();
            this.fIsClientLayout = false;
		}

        #region Events
        /// <summary>
        /// Handler lists behind the Activated and Deactivate events.
        /// </summary>
        private EventHandler activatedHandlers;
        private EventHandler deactivateHandlers;
        #endregion
    }
}
