/*
 * A modal dialog that asks which transmitter model is in use and whether to ask again. The Apply
 * button handler copies the radio and check box states into IsModel9605 and DoNotAskMeAgain, sets
 * DialogResult to OK and closes the form, so callers read those properties after ShowDialog
 * returns. OnTranslate replaces the designer's English captions with localized text.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.RadarCommon
{
    public class Rts9605ModelSelectionForm : LVForm
    {
		private System.ComponentModel.IContainer components = null;
		#region Designer
		private GroupBox radarTransmitterGroupBox;
		private RadioButton radioBtn_9605_1X;
		private RadioButton radioBtn_9605_0X;
        private CheckBox doNotAskAgaincheckBox;
        private Button okButton;
        #endregion
        public Rts9605ModelSelectionForm()
        {
            InitializeComponent();
        }

        public bool IsModel9605 { set; get; }

        public bool DoNotAskMeAgain { set; get; }

        #region IDisposable implementation

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
                if (components != null)
				{
					components.Dispose();
				}
            }
			//Base dispose
			base.Dispose( disposing );
		}
		#endregion

        #region Designer code
		private void InitializeComponent()
		{
            this.radarTransmitterGroupBox = new System.Windows.Forms.GroupBox();
            this.radioBtn_9605_1X = new System.Windows.Forms.RadioButton();
            this.radioBtn_9605_0X = new System.Windows.Forms.RadioButton();
            this.doNotAskAgaincheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.radarTransmitterGroupBox.SuspendLayout();
            this.SuspendLayout();
                        
            // radarTransmitterGroupBox
            // 
            this.radarTransmitterGroupBox.Controls.Add(this.radioBtn_9605_1X);
            this.radarTransmitterGroupBox.Controls.Add(this.radioBtn_9605_0X);
            this.radarTransmitterGroupBox.Location = new System.Drawing.Point(12, 12);
            this.radarTransmitterGroupBox.Name = "radarTransmitterGroupBox";
            this.radarTransmitterGroupBox.Size = new System.Drawing.Size(293, 44);
            this.radarTransmitterGroupBox.TabIndex = 0;
            this.radarTransmitterGroupBox.TabStop = false;
            this.radarTransmitterGroupBox.Text = "Radar Transmitter Model";
            // 
            // radioBtn_9605_2X
            // 
            this.radioBtn_9605_1X.AutoSize = true;
            this.radioBtn_9605_1X.Location = new System.Drawing.Point(87, 19);
            this.radioBtn_9605_1X.Name = "radioBtn_9605_2X";
            this.radioBtn_9605_1X.Size = new System.Drawing.Size(65, 17);
            this.radioBtn_9605_1X.TabIndex = 1;
            this.radioBtn_9605_1X.Text = "9605-1X";
            this.radioBtn_9605_1X.UseVisualStyleBackColor = true;
            // 
            // radioBtn_9605_1X
            // 
            this.radioBtn_9605_0X.AutoSize = true;
            this.radioBtn_9605_0X.Checked = true;
            this.radioBtn_9605_0X.Location = new System.Drawing.Point(6, 19);
            this.radioBtn_9605_0X.Name = "radioBtn_9605_1X";
            this.radioBtn_9605_0X.Size = new System.Drawing.Size(65, 17);
            this.radioBtn_9605_0X.TabIndex = 0;
            this.radioBtn_9605_0X.TabStop = true;
            this.radioBtn_9605_0X.Text = "9605-0X";
            this.radioBtn_9605_0X.UseVisualStyleBackColor = true;
            // 
            // doNotAskAgaincheckBox
            // 
            this.doNotAskAgaincheckBox.AutoSize = true;
            this.doNotAskAgaincheckBox.Location = new System.Drawing.Point(18, 71);
            this.doNotAskAgaincheckBox.Name = "doNotAskAgaincheckBox";
            this.doNotAskAgaincheckBox.Size = new System.Drawing.Size(124, 17);
            this.doNotAskAgaincheckBox.TabIndex = 1;
            this.doNotAskAgaincheckBox.Text = "Do not ask me again";
            this.doNotAskAgaincheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(230, 101);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "Apply";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += okButton_Clicked;
            // Rts9605ModelSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 136);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.doNotAskAgaincheckBox);
            this.Controls.Add(this.radarTransmitterGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Rts9605ModelSelectionForm";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.mHelpProvider.SetShowHelp(this, true);
            this.Text = "Dual-Channel Sampler Model Selection";
            this.radarTransmitterGroupBox.ResumeLayout(false);
            this.radarTransmitterGroupBox.PerformLayout();
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);											
			this.CenterToScreen();
            this.PerformLayout();
		}
        #endregion
        #region Event handlers

        private void okButton_Clicked(object sender, EventArgs eventArgs)
        {
            // True only when the 9605-1X button is chosen; 9605-0X starts checked, so clicking
            // Apply without changing it yields false.
            IsModel9605 = radioBtn_9605_1X.Checked;
            DoNotAskMeAgain = doNotAskAgaincheckBox.Checked;
            // Closing the form any other way skips this handler, so both properties keep their
            // previous values.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion

        #region Form localization
        public void TranslateForm(string language)
        {
            SetLanguage(language);
        }

        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            // Each caption is looked up by key in this assembly.
            okButton.Text = LVLanguage.GetText("Model9605SelectionFormOkButton", Assembly.GetExecutingAssembly());
            radarTransmitterGroupBox.Text = LVLanguage.GetText("DoNotAskFor9605ModelOnStartUpGroup", Assembly.GetExecutingAssembly());
            doNotAskAgaincheckBox.Text = LVLanguage.GetText("DoNotAskFor9605ModelOnStartUpCheckBox", Assembly.GetExecutingAssembly());
            Text = LVLanguage.GetText("Model9605SelectionForm", Assembly.GetExecutingAssembly());
            base.OnTranslate(paramSender, paramEvent);
        }
        #endregion
    }
}
