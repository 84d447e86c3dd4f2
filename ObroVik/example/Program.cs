using System;
using System.Windows.Forms;
using ObroVik.Extensions;
using ObroVik.Stubs;

namespace ObroVik.Example
{
    /// <summary>
    /// A pane embedded in the host stand-in. Its Show embeds it with the host's property.
    /// </summary>
    internal class SamplePane : OBDELIXForm
    {
        private readonly OfficeHost host;
        private readonly OBDELIXWindowLayout layout;

        internal SamplePane(OfficeHost host, OBDELIXWindowLayout layout)
        {
            this.host = host;
            this.layout = layout;
            Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = "Embedded " + layout + " pane" });
            Initialize();
        }

        public override void Show()
        {
            Show(host.Property(layout, "Sample " + layout));
        }
    }

    internal static class Program
    {
        /// <summary>
        /// Opens the host stand-in with a pane in the layout named by the first argument (Left by
        /// default).
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            OBDELIXWindowLayout layout = args.Length > 0
                ? (OBDELIXWindowLayout)Enum.Parse(typeof(OBDELIXWindowLayout), args[0], true)
                : OBDELIXWindowLayout.Left;
            OfficeHost host = new OfficeHost();
            host.Shown += delegate
            {
                SamplePane pane = new SamplePane(host, layout);
                pane.Visible = true;
            };
            Application.Run(host);
        }
    }
}
