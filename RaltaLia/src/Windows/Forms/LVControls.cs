using System;
using System.Globalization;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    public class LVLabel : Label
    {
        /// <summary>Setting a font equal to the current one changes nothing (under Mono it would repaint the label).</summary>
        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set { if (!Equals(value, base.Font)) base.Font = value; }
        }

        /// <summary>A text taller than the label is drawn here, cut at its edges (Mono's Label leaves it out).</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Font.Height <= ClientSize.Height) { base.OnPaint(e); return; }
            int align = (int)Math.Log((int)TextAlign, 2);
            using (System.Drawing.StringFormat format = new System.Drawing.StringFormat { Alignment = (System.Drawing.StringAlignment)(align % 4), LineAlignment = (System.Drawing.StringAlignment)(align / 4), HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide })
            using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(ForeColor))
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
        }
    }

    public class LVButton : Button { }
    public class LVCheckBox : CheckBox { }
    public class LVGroupBox : GroupBox { }
    public class LVTextBox : TextBox { }
    public class LVTabControl : TabControl { }
    public class LVTabPage : TabPage { }
    public class LVToolBar : ToolBar { }
    public class LVToolStrip : ToolStrip { }
    public class LVStatusBar : StatusBar { }

    /// <summary>Text box that holds only a number: a text that is not one is refused and the previous text stays.</summary>
    public class LVNumericTextBox : TextBox
    {
        private string mLastText = "";

        public bool AllowFloat { get; set; }
        public bool AllowNegative { get; set; }
        /// <summary>Base of the number: 10 or 16.</summary>
        public int BaseMode { get; set; } = 10;
        /// <summary>Format of the text written by NumericValue, e.g. "0.00".</summary>
        public string ValueMask { get; set; } = "0";

        /// <summary>The number in the text (0 while the text holds none).</summary>
        public float NumericValue
        {
            get
            {
                if (BaseMode == 16) return int.TryParse(Text.TrimStart('-'), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out int hex) ? (Text.StartsWith("-") ? -hex : hex) : 0;
                return float.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out float value) ? value : 0;
            }
            set { Text = BaseMode == 16 ? ((int)value).ToString("X") : value.ToString(ValueMask); }
        }

        /// <summary>True for an empty or partly typed number ("-", "1.") allowed by AllowFloat, AllowNegative and BaseMode.</summary>
        private bool IsNumber(string text)
        {
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (AllowNegative && text.StartsWith("-")) text = text.Substring(1);
            int separatorAt = text.IndexOf(separator, StringComparison.Ordinal);
            if (separatorAt >= 0)
            {
                if (!AllowFloat || BaseMode == 16) return false;
                text = text.Remove(separatorAt, separator.Length);
            }
            foreach (char c in text)
                if (!(BaseMode == 16 ? Uri.IsHexDigit(c) : char.IsDigit(c))) return false;
            return true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!IsNumber(Text))
            {
                Text = mLastText;
                SelectionStart = Text.Length;
                return;
            }
            mLastText = Text;
            base.OnTextChanged(e);
        }
    }

    public class LVPropertyGrid : PropertyGrid
    {
        /// <summary>Width of the name column in pixels.</summary>
        public int GetSplitterPos()
        {
            Control view = GridView();
            object width = view?.GetType().GetMethod("GetLabelWidth", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(view, null);
            return width is int ? (int)width : Width / 2;
        }

        /// <summary>Moves the splitter between the name and value columns.</summary>
        public void SetSplitterTo(int position)
        {
            Control view = GridView();
            view?.GetType().GetMethod("MoveSplitterTo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.Invoke(view, new object[] { position });
        }

        private Control GridView()
        {
            foreach (Control control in Controls) if (control.GetType().Name == "PropertyGridView") return control;
            return null;
        }
    }
}
