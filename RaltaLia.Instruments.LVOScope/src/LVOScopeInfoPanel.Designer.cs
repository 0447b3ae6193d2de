#pragma warning disable RCS1032

namespace RaltaLia.Instruments.LVOScope
{
    partial class LVOScopeInfoPanel
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        #region "Windows Form Designer Generated code"

        /// <summary>
        ///     This method initializes all the properties concerning the component (like the name), and all the method of the
        ///     component (like the position of the item)
        /// </summary>
        private void InitializeComponent()
        {

            this.components = new System.ComponentModel.Container();
            this.mLabelScale = new RaltaLia.Windows.Forms.LVLabel();
            this.mLabelRange = new RaltaLia.Windows.Forms.LVLabel();
            this.mLabelScaleValue = new RaltaLia.Windows.Forms.LVLabel();
            this.mLabelRangeValue = new RaltaLia.Windows.Forms.LVLabel();
            this.mLabelStatus = new RaltaLia.Windows.Forms.LVLabel();
            this.mPanelRGD = new System.Windows.Forms.Panel();
            this.mLabelRGDValue = new RaltaLia.Windows.Forms.LVLabel();
            this.mLabelRGD = new RaltaLia.Windows.Forms.LVLabel();
            this.mPanelAzimuth = new System.Windows.Forms.Panel();
            this.mLabelAzimuthValue = new RaltaLia.Windows.Forms.LVLabel();
            this.mLabelAzimuth = new RaltaLia.Windows.Forms.LVLabel();
            this.mLVLanguagePropertyProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);

            this.mPanelRGD.SuspendLayout();
            this.mPanelAzimuth.SuspendLayout();
            this.SuspendLayout();

            // mLabelScale
            this.mLabelScale.BackColor = System.Drawing.Color.Transparent;
            this.mLabelScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (0));
            this.mLabelScale.ForeColor = System.Drawing.Color.White;
            this.mLabelScale.Location = new System.Drawing.Point(96, 16);
            this.mLabelScale.Name = "mLabelScale";
            this.mLabelScale.Size = new System.Drawing.Size(104, 24);
            this.mLabelScale.TabIndex = 0;
            this.mLabelScale.Text = "Sensitivity:";
            this.mLabelScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            mLVLanguagePropertyProvider.SetTranslationID(this.mLabelScale, "LKEY_39");
            // 
            // mLabelRange
            // 
            this.mLabelRange.BackColor = System.Drawing.Color.Transparent;
            this.mLabelRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F
                , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (0));
            this.mLabelRange.ForeColor = System.Drawing.Color.White;
            this.mLabelRange.Location = new System.Drawing.Point(96, 40);
            this.mLabelRange.Name = "mLabelRange";
            this.mLabelRange.Size = new System.Drawing.Size(104, 32);
            this.mLabelRange.TabIndex = 1;
            this.mLabelRange.Text = "Range:";
            this.mLabelRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            mLVLanguagePropertyProvider.SetTranslationID(this.mLabelRange, "LKEY_40");
            // 
            // mLabelScaleValue
            // 
            this.mLabelScaleValue.BackColor = System.Drawing.Color.Transparent;
            this.mLabelScaleValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F
                , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (0));
            this.mLabelScaleValue.ForeColor = System.Drawing.Color.White;
            this.mLabelScaleValue.Location = new System.Drawing.Point(200, 16);
            this.mLabelScaleValue.Name = "mLabelScaleValue";
            this.mLabelScaleValue.Size = new System.Drawing.Size(88, 24);
            this.mLabelScaleValue.TabIndex = 2;
            this.mLabelScaleValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mLabelRangeValue
            // 
            this.mLabelRangeValue.BackColor = System.Drawing.Color.Transparent;
            this.mLabelRangeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F
                , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (0));
            this.mLabelRangeValue.ForeColor = System.Drawing.Color.White;
            this.mLabelRangeValue.Location = new System.Drawing.Point(200, 40);
            this.mLabelRangeValue.Name = "mLabelRangeValue";
            this.mLabelRangeValue.Size = new System.Drawing.Size(88, 32);
            this.mLabelRangeValue.TabIndex = 3;
            this.mLabelRangeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mLabelStatus
            // 
            this.mLabelStatus.Anchor =
                ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabelStatus.BackColor = System.Drawing.Color.Transparent;
            this.mLabelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 21F
                , System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (0));
            this.mLabelStatus.ForeColor = System.Drawing.Color.White;
            this.mLabelStatus.Location = new System.Drawing.Point(304, 16);
            this.mLabelStatus.Name = "mLabelStatus";
            this.mLabelStatus.Size = new System.Drawing.Size(208, 48);
            this.mLabelStatus.TabIndex = 4;
            this.mLabelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // this.mPanelRGD
            // 
            this.mPanelRGD.BackColor = System.Drawing.Color.Transparent;
            this.mPanelRGD.Controls.Add(this.mLabelRGDValue);
            this.mPanelRGD.Controls.Add(this.mLabelRGD);
            this.mPanelRGD.ForeColor = System.Drawing.Color.White;
            this.mPanelRGD.Location = new System.Drawing.Point(96, 80);
            this.mPanelRGD.Name = "mPanelRGD";
            this.mPanelRGD.Size = new System.Drawing.Size(272, 48);
            this.mPanelRGD.TabIndex = 9;
            // 
            // mLabelRGDValue
            // 
            this.mLabelRGDValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabelRGDValue.BackColor = System.Drawing.Color.Transparent;
            this.mLabelRGDValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F
                , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (0));
            this.mLabelRGDValue.ForeColor = System.Drawing.Color.White;
            this.mLabelRGDValue.Location = new System.Drawing.Point(192, 8);
            this.mLabelRGDValue.Name = "mLabelRGDValue";
            this.mLabelRGDValue.Size = new System.Drawing.Size(80, 32);
            this.mLabelRGDValue.TabIndex = 8;
            this.mLabelRGDValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mLabelRGD
            // 
            this.mLabelRGD.BackColor = System.Drawing.Color.Transparent;
            this.mLabelRGD.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F
                , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (0));
            this.mLabelRGD.ForeColor = System.Drawing.Color.White;
            this.mLabelRGD.Location = new System.Drawing.Point(0, 8);
            this.mLabelRGD.Name = "mLabelRGD";
            this.mLabelRGD.Size = new System.Drawing.Size(208, 32);
            this.mLabelRGD.TabIndex = 7;
            this.mLabelRGD.Text = "Range Gate Distance:";
            this.mLabelRGD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            mLVLanguagePropertyProvider.SetTranslationID(this.mLabelRGD, "LKEY_41");
            // 
            // this.mPanelAzimuth
            // 
            this.mPanelAzimuth.Anchor =
                ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelAzimuth.BackColor = System.Drawing.Color.Transparent;
            this.mPanelAzimuth.Controls.Add(this.mLabelAzimuthValue);
            this.mPanelAzimuth.Controls.Add(this.mLabelAzimuth);
            this.mPanelAzimuth.Location = new System.Drawing.Point(368, 80);
            this.mPanelAzimuth.Name = "mPanelAzimuth";
            this.mPanelAzimuth.Size = new System.Drawing.Size(144, 48);
            this.mPanelAzimuth.TabIndex = 4;
            // 
            // mLabelAzimuthValue
            // 
            this.mLabelAzimuthValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabelAzimuthValue.BackColor = System.Drawing.Color.Transparent;
            this.mLabelAzimuthValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F
                , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (0));
            this.mLabelAzimuthValue.ForeColor = System.Drawing.Color.White;
            this.mLabelAzimuthValue.Location = new System.Drawing.Point(96, 8);
            this.mLabelAzimuthValue.Name = "mLabelAzimuthValue";
            this.mLabelAzimuthValue.Size = new System.Drawing.Size(48, 32);
            this.mLabelAzimuthValue.TabIndex = 6;
            this.mLabelAzimuthValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mLabelAzimuth
            // 
            this.mLabelAzimuth.BackColor = System.Drawing.Color.Transparent;
            this.mLabelAzimuth.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F
                , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (0));
            this.mLabelAzimuth.ForeColor = System.Drawing.Color.White;
            this.mLabelAzimuth.Location = new System.Drawing.Point(0, 8);
            this.mLabelAzimuth.Name = "mLabelAzimuth";
            this.mLabelAzimuth.Size = new System.Drawing.Size(96, 32);
            this.mLabelAzimuth.TabIndex = 5;
            this.mLabelAzimuth.Text = "Azimuth:";
            this.mLabelAzimuth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            mLVLanguagePropertyProvider.SetTranslationID(this.mLabelAzimuth, "LKEY_42");
            // 
            // LVOScopeInfoPanel
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.mPanelAzimuth);
            this.Controls.Add(this.mPanelRGD);
            this.Controls.Add(this.mLabelStatus);
            this.Controls.Add(this.mLabelRangeValue);
            this.Controls.Add(this.mLabelScaleValue);
            this.Controls.Add(this.mLabelRange);
            this.Controls.Add(this.mLabelScale);
            this.Name = "LVOScopeInfoPanel";
            this.Size = new System.Drawing.Size(557, 150);
            this.mPanelRGD.ResumeLayout(false);
            this.mPanelAzimuth.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }

        #endregion
    }
}
