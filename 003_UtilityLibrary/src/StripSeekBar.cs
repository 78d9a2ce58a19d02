using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace UtilityLibrary
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class StripSeekBar : ToolStripControlHost
    {
        public StripSeekBar()
            : base(CreateControlInstance())
        {
            // AutoSize stays off so the toolstrip keeps the 6-pixel bar height instead of resizing
            // it.
            this.AutoSize = false;
        }

        private static Control CreateControlInstance()
        {
            SeekBar sb = new SeekBar();
            sb.Height = 6;
            sb.AutoSize = false;
            return sb;
        }

        // With AutoSize off the strip lays the bar out at the size it was given (Mono's ToolStrip
        // asks the preferred size, which for the hosted panel is empty).
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize)
        {
            return this.Size;
        }

        public SeekBar Bar
        {
            get
            {
                // Returns null if the hosted control is ever something other than a SeekBar.
                return Control as SeekBar;
            }
        }
    }
}
