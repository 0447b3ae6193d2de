namespace RaltaLia.Radar.DigitalPulseRadar
{
	partial class LVDprFaultsForm
	{
		#region Constructor, destructor

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Designer managed code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVDprFaultsForm));
            this.mButtonClose = new RaltaLia.Windows.Forms.LVButton();
            this.mGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
            this.label13 = new RaltaLia.Windows.Forms.LVLabel();
            this.label12 = new RaltaLia.Windows.Forms.LVLabel();
            this.label11 = new RaltaLia.Windows.Forms.LVLabel();
            this.label10 = new RaltaLia.Windows.Forms.LVLabel();
            this.label9 = new RaltaLia.Windows.Forms.LVLabel();
            this.label8 = new RaltaLia.Windows.Forms.LVLabel();
            this.label7 = new RaltaLia.Windows.Forms.LVLabel();
            this.label6 = new RaltaLia.Windows.Forms.LVLabel();
            this.label5 = new RaltaLia.Windows.Forms.LVLabel();
            this.label4 = new RaltaLia.Windows.Forms.LVLabel();
            this.label3 = new RaltaLia.Windows.Forms.LVLabel();
            this.label2 = new RaltaLia.Windows.Forms.LVLabel();
            this.label1 = new RaltaLia.Windows.Forms.LVLabel();
            this.mCheckBoxFault13 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault12 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault11 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault10 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault9 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault8 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault7 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault6 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault5 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault4 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault3 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault2 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mCheckBoxFault1 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mButtonApply = new RaltaLia.Windows.Forms.LVButton();
            this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.mOKButton = new RaltaLia.Windows.Forms.LVButton();
            this.mGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = "";
            // 
            // mButtonClose
            // 
            this.mButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonClose.Location = new System.Drawing.Point(504, 593);
            this.mButtonClose.Name = "mButtonClose";
            this.mButtonClose.Size = new System.Drawing.Size(75, 23);
            this.mButtonClose.TabIndex = 2;
            this.mButtonClose.Text = "Cancel";
            this.mLanguageProvider.SetTranslationID(this.mButtonClose, "LKEY_52");
            this.mButtonClose.Click += new System.EventHandler(this.mButtonClose_Click);
            // 
            // mGroupBox
            // 
            this.mGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mGroupBox.Controls.Add(this.label13);
            this.mGroupBox.Controls.Add(this.label12);
            this.mGroupBox.Controls.Add(this.label11);
            this.mGroupBox.Controls.Add(this.label10);
            this.mGroupBox.Controls.Add(this.label9);
            this.mGroupBox.Controls.Add(this.label8);
            this.mGroupBox.Controls.Add(this.label7);
            this.mGroupBox.Controls.Add(this.label6);
            this.mGroupBox.Controls.Add(this.label5);
            this.mGroupBox.Controls.Add(this.label4);
            this.mGroupBox.Controls.Add(this.label3);
            this.mGroupBox.Controls.Add(this.label2);
            this.mGroupBox.Controls.Add(this.label1);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault13);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault12);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault11);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault10);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault9);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault8);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault7);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault6);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault5);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault4);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault3);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault2);
            this.mGroupBox.Controls.Add(this.mCheckBoxFault1);
            this.mGroupBox.Location = new System.Drawing.Point(16, 16);
            this.mGroupBox.Name = "mGroupBox";
            this.mGroupBox.Size = new System.Drawing.Size(648, 546);
            this.mGroupBox.TabIndex = 0;
            this.mGroupBox.TabStop = false;
            this.mGroupBox.Text = "Digital Mtd/Ppi Processor";
            this.mLanguageProvider.SetTranslationID(this.mGroupBox, "LKEY_71");
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(16, 504);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(24, 16);
            this.label13.TabIndex = 25;
            this.label13.Text = "13";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(16, 464);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(24, 16);
            this.label12.TabIndex = 24;
            this.label12.Text = "12";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(16, 400);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(24, 16);
            this.label11.TabIndex = 23;
            this.label11.Text = "11";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(16, 352);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(24, 16);
            this.label10.TabIndex = 22;
            this.label10.Text = "10";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 312);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(16, 16);
            this.label9.TabIndex = 21;
            this.label9.Text = "9";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 272);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(16, 16);
            this.label8.TabIndex = 20;
            this.label8.Text = "8";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 248);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 16);
            this.label7.TabIndex = 19;
            this.label7.Text = "7";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 208);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(16, 16);
            this.label6.TabIndex = 18;
            this.label6.Text = "6";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 184);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(16, 16);
            this.label5.TabIndex = 17;
            this.label5.Text = "5";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 144);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 16);
            this.label4.TabIndex = 16;
            this.label4.Text = "4";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 16);
            this.label3.TabIndex = 15;
            this.label3.Text = "3";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 16);
            this.label2.TabIndex = 14;
            this.label2.Text = "2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mCheckBoxFault13
            // 
            this.mCheckBoxFault13.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault13.Location = new System.Drawing.Point(40, 504);
            this.mCheckBoxFault13.Name = "mCheckBoxFault13";
            this.mCheckBoxFault13.Size = new System.Drawing.Size(602, 32);
            this.mCheckBoxFault13.TabIndex = 12;
            this.mCheckBoxFault13.Text = "There is no signal at the STC amplifier output of the Q channel.";
            this.mCheckBoxFault13.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault13, "LKEY_72");
            // 
            // mCheckBoxFault12
            // 
            this.mCheckBoxFault12.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault12.Location = new System.Drawing.Point(40, 464);
            this.mCheckBoxFault12.Name = "mCheckBoxFault12";
            this.mCheckBoxFault12.Size = new System.Drawing.Size(602, 32);
            this.mCheckBoxFault12.TabIndex = 11;
            this.mCheckBoxFault12.Text = "The cell sampling clock disappear. This inhibits the digitization of the I- and Q" +
    "-channel echo signals by the two A/D converters.";
            this.mCheckBoxFault12.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault12, "LKEY_73");
            // 
            // mCheckBoxFault11
            // 
            this.mCheckBoxFault11.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault11.Location = new System.Drawing.Point(40, 400);
            this.mCheckBoxFault11.Name = "mCheckBoxFault11";
            this.mCheckBoxFault11.Size = new System.Drawing.Size(602, 56);
            this.mCheckBoxFault11.TabIndex = 10;
            this.mCheckBoxFault11.Text = resources.GetString("mCheckBoxFault11.Text");
            this.mCheckBoxFault11.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // mCheckBoxFault10
            // 
            this.mCheckBoxFault10.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault10.Location = new System.Drawing.Point(40, 352);
            this.mCheckBoxFault10.Name = "mCheckBoxFault10";
            this.mCheckBoxFault10.Size = new System.Drawing.Size(603, 40);
            this.mCheckBoxFault10.TabIndex = 9;
            this.mCheckBoxFault10.Text = "The signal at the Y output of the RADIAL POSITION GENERATOR AND POLAR TO RECTANGU" +
    "LAR CONVERTER is equal to 0.7 R cos Ө instead of being equal to R cos Ө.";
            this.mCheckBoxFault10.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault10, "LKEY_75");
            // 
            // mCheckBoxFault9
            // 
            this.mCheckBoxFault9.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault9.Location = new System.Drawing.Point(40, 312);
            this.mCheckBoxFault9.Name = "mCheckBoxFault9";
            this.mCheckBoxFault9.Size = new System.Drawing.Size(603, 32);
            this.mCheckBoxFault9.TabIndex = 8;
            this.mCheckBoxFault9.Text = "The signal at the X output of the RADIAL POSITION GENERATOR AND POLAR TO RECTANGU" +
    "LAR CONVERTER is 0V.";
            this.mCheckBoxFault9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault9, "LKEY_76");
            // 
            // mCheckBoxFault8
            // 
            this.mCheckBoxFault8.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault8.Location = new System.Drawing.Point(40, 272);
            this.mCheckBoxFault8.Name = "mCheckBoxFault8";
            this.mCheckBoxFault8.Size = new System.Drawing.Size(603, 32);
            this.mCheckBoxFault8.TabIndex = 7;
            this.mCheckBoxFault8.Text = "The threshold voltage of the threshold comparator is increased from + 2.0 V to ap" +
    "proximately + 5 V.";
            this.mCheckBoxFault8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault8, "LKEY_77");
            // 
            // mCheckBoxFault7
            // 
            this.mCheckBoxFault7.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault7.Location = new System.Drawing.Point(40, 248);
            this.mCheckBoxFault7.Name = "mCheckBoxFault7";
            this.mCheckBoxFault7.Size = new System.Drawing.Size(603, 24);
            this.mCheckBoxFault7.TabIndex = 6;
            this.mCheckBoxFault7.Text = "The surveillance processor no longer performs the surveillance algorithm.";
            this.mCheckBoxFault7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault7, "LKEY_78");
            // 
            // mCheckBoxFault6
            // 
            this.mCheckBoxFault6.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault6.Location = new System.Drawing.Point(40, 208);
            this.mCheckBoxFault6.Name = "mCheckBoxFault6";
            this.mCheckBoxFault6.Size = new System.Drawing.Size(603, 32);
            this.mCheckBoxFault6.TabIndex = 5;
            this.mCheckBoxFault6.Text = "The long-time averaging process which the detection processor normally uses to bu" +
    "ild the clutter map is bypassed";
            this.mCheckBoxFault6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault6, "LKEY_79");
            // 
            // mCheckBoxFault5
            // 
            this.mCheckBoxFault5.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault5.Location = new System.Drawing.Point(40, 184);
            this.mCheckBoxFault5.Name = "mCheckBoxFault5";
            this.mCheckBoxFault5.Size = new System.Drawing.Size(603, 24);
            this.mCheckBoxFault5.TabIndex = 4;
            this.mCheckBoxFault5.Text = "The detection processor no longer performs the FFT doppler filtering.";
            this.mCheckBoxFault5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault5, "LKEY_80");
            // 
            // mCheckBoxFault4
            // 
            this.mCheckBoxFault4.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault4.Location = new System.Drawing.Point(40, 144);
            this.mCheckBoxFault4.Name = "mCheckBoxFault4";
            this.mCheckBoxFault4.Size = new System.Drawing.Size(603, 32);
            this.mCheckBoxFault4.TabIndex = 3;
            this.mCheckBoxFault4.Text = "The input port of the data buffer, which is connected to the AZIMUTH INPUT, is d" +
    "efective. The azimuth which the detection processor reads on the data buffer is" +
    " always 90º.";
            this.mCheckBoxFault4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault4, "LKEY_81");
            // 
            // mCheckBoxFault3
            // 
            this.mCheckBoxFault3.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault3.Location = new System.Drawing.Point(40, 104);
            this.mCheckBoxFault3.Name = "mCheckBoxFault3";
            this.mCheckBoxFault3.Size = new System.Drawing.Size(603, 32);
            this.mCheckBoxFault3.TabIndex = 2;
            this.mCheckBoxFault3.Text = "The D/A converter which follows the magnitude detector provides a fixed voltage " +
    "instead of the raw video signal. ";
            this.mCheckBoxFault3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault3, "LKEY_82");
            // 
            // mCheckBoxFault2
            // 
            this.mCheckBoxFault2.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault2.Location = new System.Drawing.Point(40, 80);
            this.mCheckBoxFault2.Name = "mCheckBoxFault2";
            this.mCheckBoxFault2.Size = new System.Drawing.Size(603, 24);
            this.mCheckBoxFault2.TabIndex = 1;
            this.mCheckBoxFault2.Text = "The magnitude detector simply performs I + Q instead of (I² + Q²)½.";
            this.mCheckBoxFault2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault2, "LKEY_83");
            // 
            // mCheckBoxFault1
            // 
            this.mCheckBoxFault1.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCheckBoxFault1.Location = new System.Drawing.Point(40, 40);
            this.mCheckBoxFault1.Name = "mCheckBoxFault1";
            this.mCheckBoxFault1.Size = new System.Drawing.Size(603, 32);
            this.mCheckBoxFault1.TabIndex = 0;
            this.mCheckBoxFault1.Text = "In the I-channel A/D converter, the eight lest significant bits (LSB) of each con" +
    "version are always zeros.";
            this.mCheckBoxFault1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.mCheckBoxFault1, "LKEY_84");
            // 
            // mButtonApply
            // 
            this.mButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonApply.Location = new System.Drawing.Point(584, 593);
            this.mButtonApply.Name = "mButtonApply";
            this.mButtonApply.Size = new System.Drawing.Size(75, 23);
            this.mButtonApply.TabIndex = 3;
            this.mButtonApply.Text = "Apply";
            this.mLanguageProvider.SetTranslationID(this.mButtonApply, "LKEY_51");
            this.mButtonApply.Click += new System.EventHandler(this.mButtonApply_Click);
            // 
            // mOKButton
            // 
            this.mOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mOKButton.Location = new System.Drawing.Point(424, 593);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(75, 23);
            this.mOKButton.TabIndex = 1;
            this.mOKButton.Text = "OK";
            this.mLanguageProvider.SetTranslationID(this.mOKButton, "LKEY_105");
            this.mOKButton.Click += new System.EventHandler(this.mOKButton_Click);
            // 
            // LVDprFaultsForm
            // 
            this.AcceptButton = this.mOKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.mButtonClose;
            this.ClientSize = new System.Drawing.Size(680, 625);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mButtonApply);
            this.Controls.Add(this.mGroupBox);
            this.Controls.Add(this.mButtonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpFileName = "LVRTS0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Faults.htm");
            this.HelpKeyword = "Html\\Faults.htm";
            this.HelpNamespace = "";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVRtsDprFaultsForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Faults";
            this.mLanguageProvider.SetTranslationID(this, "LKEY_53");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.mGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        private RaltaLia.Windows.Forms.LVGroupBox mGroupBox;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault1;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault2;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault3;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault4;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault5;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault6;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault7;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault8;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault9;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault10;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault11;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault12;
        private RaltaLia.Windows.Forms.LVCheckBox mCheckBoxFault13;
        private RaltaLia.Windows.Forms.LVButton mButtonClose;
        private RaltaLia.Windows.Forms.LVLabel label1;
        private RaltaLia.Windows.Forms.LVLabel label2;
        private RaltaLia.Windows.Forms.LVLabel label3;
        private RaltaLia.Windows.Forms.LVLabel label4;
        private RaltaLia.Windows.Forms.LVLabel label5;
        private RaltaLia.Windows.Forms.LVLabel label6;
        private RaltaLia.Windows.Forms.LVLabel label7;
        private RaltaLia.Windows.Forms.LVLabel label8;
        private RaltaLia.Windows.Forms.LVLabel label9;
        private RaltaLia.Windows.Forms.LVLabel label10;
        private RaltaLia.Windows.Forms.LVLabel label11;
        private RaltaLia.Windows.Forms.LVLabel label12;
        private RaltaLia.Windows.Forms.LVLabel label13;
        private RaltaLia.Windows.Forms.LVButton mButtonApply;
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLanguageProvider;
        private RaltaLia.Windows.Forms.LVButton mOKButton;
        private System.ComponentModel.IContainer components;
	}
}
