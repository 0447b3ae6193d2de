using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Instruments.Scope;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Utilitaries.ValuesTypes;
using RaltaLia.Windows.Forms;

namespace RaltaLia.SyriLio.ScopeRts
{
    public class ScopeRtsNewSettingsPanel : ScopeNewSettingsPanel
    {
        private System.ComponentModel.IContainer components;
        private LVPropertyGrid propertyGrid;

        public ScopeRtsNewSettingsPanel(Assembly assmbly, string ressources, string key)
            : this()
        {
            strRes = ressources;
            strKey = key;

            if (strRes != "" && strKey != "")
            {
                this.Text = RaltaLia.Settings.Setting.GetText(assmbly, strRes, strKey);
            }
        }

        public ScopeRtsNewSettingsPanel()
        {
            InitializeComponent();
            MouseWheel += new MouseEventHandler(base.OnMouseWheel);
            propertyGrid.MouseWheel += new MouseEventHandler(base.OnMouseWheel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region InitializeComponent
        private void InitializeComponent()
        {
            this.propertyGrid = new LVPropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            System.Drawing.Point location = new System.Drawing.Point(1,1);
            this.propertyGrid.Location = location;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            System.Drawing.Size size = new System.Drawing.Size(317,297);
            this.propertyGrid.Size = size;
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.HelpVisible = false;
            // 
            // ScopeRtsNewSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            System.Drawing.Size clientSize = new System.Drawing.Size(319, 299);
            this.ClientSize = clientSize;
            this.Controls.Add(this.propertyGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScopeRtsNewSettingsPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.OnClosing);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
