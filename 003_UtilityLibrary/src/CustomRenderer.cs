/*
 * Supplies four fixed color palettes for WinForms tool strips and menu strips by overriding
 * ProfessionalColorTable properties; the base table keeps supplying every color not overridden
 * here. Each class holds three colors and maps them onto the ToolStrip and MenuStrip gradient
 * properties. The ToolStrip gradient runs in the opposite direction to the MenuStrip gradient,
 * with the end color at its start. Separators are light gray in every class. The classes differ
 * only in their three colors and in whether the tool strip border is overridden.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary
{
    /// <summary>
    /// Warm beige palette; unlike the other three classes it does not override ToolStripBorder, so
    /// tool strips keep the base table's border color.
    /// </summary>
    public class CustomRenderer : ProfessionalColorTable
    {
        /// <summary>
        /// The three stops of the palette: pale gray-blue, then two steadily warmer beige tones;
        /// they are read only by the overrides below.
        /// </summary>
        private Color _MenuColorBegin = Color.FromArgb(242, 242, 245);
        private Color _MenuColorMiddle = Color.FromArgb(240, 237, 228);
        private Color _MenuColorEnd = Color.FromArgb(237, 232, 212);
        public CustomRenderer()
        {

        }

        /// <summary>
        /// Returns the end color so the tool strip gradient runs from the warmest tone back to the
        /// palest, the reverse of the menu strip gradient below.
        /// </summary>
        public override Color ToolStripGradientBegin
        {
            get
            {
                return _MenuColorEnd;
            }
        }

        public override Color ToolStripGradientMiddle
        {
            get
            {
                return _MenuColorMiddle;
            }
        }

        public override Color ToolStripGradientEnd
        {
            get
            {
                return _MenuColorBegin;
            }
        }

        public override Color SeparatorDark
        {
            get
            {
                return Color.LightGray;
            }
        }

        /// <summary>
        /// The menu strip gradient uses only the begin and end colors, running from palest to
        /// warmest; the middle color is used only by the tool strip.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get
            {
                return _MenuColorBegin;
            }
        }

        public override Color MenuStripGradientEnd
        {
            get
            {
                return _MenuColorEnd;
            }
        }
    }
    /// <summary>
    /// Same three colors and mappings as CustomRenderer, plus a light gray ToolStripBorder
    /// override.
    /// </summary>
    public class CustomRenderer2 : ProfessionalColorTable
    {
        private Color _MenuColorBegin = Color.FromArgb(242, 242, 245);
        private Color _MenuColorMiddle = Color.FromArgb(240, 237, 228);
        private Color _MenuColorEnd = Color.FromArgb(237, 232, 212);
        public CustomRenderer2()
        {

        }
        public override Color ToolStripGradientBegin
        {
            get
            {
                return _MenuColorEnd;
            }
        }

        public override Color ToolStripGradientMiddle
        {
            get
            {
                return _MenuColorMiddle;
            }
        }

        public override Color ToolStripGradientEnd
        {
            get
            {
                return _MenuColorBegin;
            }
        }

        /// <summary>
        /// Draws the tool strip outline in the same light gray as the separators.
        /// </summary>
        public override Color ToolStripBorder
        {
            get
            {

                return Color.LightGray;
            }
        }
        public override Color SeparatorDark
        {
            get
            {
                return Color.LightGray;
            }
        }

        public override Color MenuStripGradientBegin
        {
            get
            {
                return _MenuColorBegin;
            }
        }

        public override Color MenuStripGradientEnd
        {
            get
            {
                return _MenuColorEnd;
            }
        }
    }
    /// <summary>
    /// All three stops resolve to the system Control color, so every gradient here is flat and
    /// follows the system theme.
    /// </summary>
    public class CustomRendererClassic : ProfessionalColorTable
    {
        /// <summary>
        /// FromName takes the KnownColor name, so the value is the system Control color, not a
        /// fixed RGB value.
        /// </summary>
        private Color _MenuColorBegin = Color.FromName("Control");
        private Color _MenuColorMiddle = Color.FromName("Control");
        private Color _MenuColorEnd = Color.FromName("Control");
        public CustomRendererClassic()
        {

        }
        public override Color ToolStripGradientBegin
        {
            get
            {
                return _MenuColorEnd;
            }
        }

        public override Color ToolStripGradientMiddle
        {
            get
            {
                return _MenuColorMiddle;
            }
        }

        public override Color ToolStripGradientEnd
        {
            get
            {
                return _MenuColorBegin;
            }
        }

        public override Color ToolStripBorder
        {
            get
            {

                return Color.LightGray;
            }
        }
        public override Color SeparatorDark
        {
            get
            {
                return Color.LightGray;
            }
        }

        public override Color MenuStripGradientBegin
        {
            get
            {
                return _MenuColorBegin;
            }
        }

        public override Color MenuStripGradientEnd
        {
            get
            {
                return _MenuColorEnd;
            }
        }
    }
    /// <summary>
    /// Cool gray-blue palette that runs from a near-white begin tone to a bluish end tone, with the
    /// same mappings and border override as CustomRenderer2.
    /// </summary>
    public class CustomRendererSilver : ProfessionalColorTable
    {
        private Color _MenuColorBegin = Color.FromArgb(244,244,238);
        private Color _MenuColorMiddle = Color.FromArgb(235, 235, 237);
        private Color _MenuColorEnd = Color.FromArgb(224, 226, 235);
        public CustomRendererSilver()
        {

        }
        public override Color ToolStripGradientBegin
        {
            get
            {
                return _MenuColorEnd;
            }
        }

        public override Color ToolStripGradientMiddle
        {
            get
            {
                return _MenuColorMiddle;
            }
        }

        public override Color ToolStripGradientEnd
        {
            get
            {
                return _MenuColorBegin;
            }
        }

        public override Color ToolStripBorder
        {
            get
            {

                return Color.LightGray;
            }
        }
        public override Color SeparatorDark
        {
            get
            {
                return Color.LightGray;
            }
        }

        public override Color MenuStripGradientBegin
        {
            get
            {
                return _MenuColorBegin;
            }
        }

        public override Color MenuStripGradientEnd
        {
            get
            {
                return _MenuColorEnd;
            }
        }
    }
}
