/*
 * A knob form that keeps two scales in step: the knob holds ten times the value shown in
 * ValueDisplay. Knob moves and display checks both write the display and then raise
 * KnobValueChanged with the display's value. The KnobValue property converts between the two
 * scales for callers.
 */
using System;
using RaltaLia.Windows.Forms;
using System.Windows.Forms;

namespace RaltaLia.RadarCommon
{
    public class RtsBtnForm : KnobForm
    {
        public RtsBtnForm()
            : base()
        {
        }

        /// <summary>
        /// Raised with a KnobEventArgs carrying the display value, so handlers must cast the
        /// EventArgs to read it.
        /// </summary>
        public event EventHandler KnobValueChanged;

        /// <summary>
        /// The knob holds ten times the shown value, so a knob value of 37.5 reads as 3.75.
        /// </summary>
        public override Single KnobValue
        {
            get
            {
                if (this.lvKBtn.Value <= 0.0)
                {
                    return 0;
                }
                else
                {
                    // The string round trip rounds to two decimals. Both steps use the current
                    // culture, so they agree.
                    return Convert.ToSingle((this.lvKBtn.Value / 10).ToString("0.00"));   
                }
            }
            set
            {
                // Anything below 1E-06, negatives included, is treated as zero.
                if (value < 1E-06)
                {
                    this.lvKBtn.Value = 0;
                    this.ValueDisplay.NumericValue = 0;
                    base.Refresh();
                }
                else
                {
                    // For example, 3.75 is stored as 37.5, and the display reads it back from the
                    // knob rather than from value.
                    this.lvKBtn.Value = value * 10;
                    this.ValueDisplay.NumericValue = (this.lvKBtn.Value / 10);
                    base.Refresh();
                }
            }
        }

        protected override void lvKBtn_Move(KnobButtonEventArgs e)
        {
            float f = this.lvKBtn.Value;
            if (f < 1E-06)
            {
                f = 0;
            }
            // Rounding is done on the knob's scale before dividing, so 37.456 becomes 37.46 and is
            // shown as 3.746.
            f = Convert.ToSingle(f.ToString("0.00"));
            
            this.ValueDisplay.NumericValue = f / 10;

            // The event needs both shown text and at least one subscriber.
            if (ValueDisplay.Text != String.Empty)
                if (KnobValueChanged != null)
                    KnobValueChanged(this, new KnobEventArgs(this.ValueDisplay.NumericValue));
        }
        
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.lvKBtn)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvKBtn
            // 
            this.lvKBtn.Name = "lvKBtn";
            // 
            // ValueDisplay
            // 
            this.ValueDisplay.Name = "ValueDisplay";
            // 
            // groupBox1
            // 
            this.groupBox1.Name = "groupBox1";
            this.mLanguageProvider.SetTranslationID(this.groupBox1, "LKEY_69");
            // 
            // LVRtsBtnForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(130, 184);
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Overview.htm");
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "LVRtsBtnForm";
            this.mHelpProvider.SetShowHelp(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.lvKBtn)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void verifyValueDisplay()
        {

            // Clamps the shown value to the range 0 to 10. For example, 12 becomes 10 and the knob
            // becomes 100.
            if (ValueDisplay.NumericValue > 10)
            {
                ValueDisplay.NumericValue = 10;
            }
            else if (ValueDisplay.NumericValue <= 0)
            {
                ValueDisplay.NumericValue = 0;
            }

            // For example, 3.456 rounds to 3.46, the knob becomes 34.6 and the text is rewritten
            // from the rounded value.
            ValueDisplay.NumericValue = Convert.ToSingle(ValueDisplay.NumericValue.ToString("0.00"));   
            this.lvKBtn.Value = ValueDisplay.NumericValue * 10;
            this.ValueDisplay.Text = ValueDisplay.NumericValue.ToString();
            
            // The event is raised only when the display shows text.
            if (ValueDisplay.Text != String.Empty)
                if (KnobValueChanged != null)
                    KnobValueChanged(this, new KnobEventArgs(this.ValueDisplay.NumericValue));
        }
    }
}
