/*
 * Shows range gate distance and azimuth readouts as large white text on a black, topmost tool
 * window, with labels translated through LVLanguage. Callers push preformatted strings through the
 * write-only RGDText and AzimuthText properties. The constructor registers this form's language
 * property provider and OnTranslate handler with LVLanguage, and Dispose unsubscribes the handler.
 * A user close only hides the window, so the same instance can be shown again, and label fonts are
 * rebuilt on every paint from the screen DPI.
 */
#define TRACE

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Threading;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVOScope
{
    /// <summary>
    /// Close-up window
    /// </summary>
    public class LVOScopeInfoCloseUp : LVForm, ITranslatableContainer
    {
        #region Designer Controls Section
        private LVLanguagePropertyProvider mLVLanguagePropertyProvider;
        private LVLabel mLabelAzimuth;
        private LVLabel mLabelRGD;
        private LVLabel mLabelAzimuthValue;
        private LVLabel mLabelRGDValue;
        private System.ComponentModel.IContainer components;
        #endregion
        #region Construtors
        /// <summary>
        /// Close up window's constructor.
        /// </summary>
        public LVOScopeInfoCloseUp()
            : base()
        {
            // 
            // Ask for better drawing
            //
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Must run before the two help path assignments, because it sets HelpNamespace to an
            // empty string and would overwrite them.
            InitializeComponent();
            this.HelpNamespace = GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            this.mHelpProvider.HelpNamespace = GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            // set the language
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.mLVLanguagePropertyProvider);
            // LVLanguage.Translate is static, so it holds a reference to this form until Dispose
            // removes the handler.
            LVLanguage.Translate += new EventHandler(this.OnTranslate);
            // Applies the current UI culture's name, for example "fr-FR", once at construction;
            // later changes arrive through OnTranslate.
            this.SetLanguage(Thread.CurrentThread.CurrentUICulture.Name); 
        }
        #endregion

        #region Language Functions
        /// <summary>
        /// OnTranslate()
        /// translate the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender", Justification = "Param forced by Interface.")]
        public override void OnTranslate(object sender, EventArgs e)
        {
            // Translation of the labels is left entirely to the base form, driven by the
            // translation IDs set in InitializeComponent.
            base.OnTranslate(sender, e);
        }
        #endregion


        #region public Properties
        #region RGD 
        /// <summary>
        /// Range Gate Distance Text
        /// </summary>
        public string RGDText
        {
            // Write-only: the string is shown as given, with no formatting or validation here.
            set
            {
                this.mLabelRGDValue.Text = value;
            }
        }
        #endregion
        #region Azimuth 
        /// <summary>
        /// Azimuth Text
        /// </summary>
        public string AzimuthText
        {
            set
            {
                this.mLabelAzimuthValue.Text = value;
            }
        }
        #endregion
        #endregion

        #region Language Functions
        /// <summary>
        /// Resources come from the assembly containing this form, so the translation keys set in
        /// InitializeComponent are looked up there.
        /// </summary>
        public ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }
        #endregion

        #region Virtual Methodes
        #region Dispose()
        /// <summary>
        /// Disposing controls
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Removal works with a fresh delegate because delegates compare equal when target and
            // method match.
            LVLanguage.Translate -= new EventHandler(OnTranslate);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region OnPaint Controls Section
        /// <summary>
        /// onpaint handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics G = e.Graphics;
            // Dividing by DpiX keeps the pixel height fixed across DPI settings: at 96 DPI,
            // 2088/96 = 21.75 pt (29 px), matching the designer size; at 120 DPI it gives 17.4 pt,
            // which is still 29 px. Likewise 4608/96 = 48 pt for the value labels.
            mLabelAzimuth.Font = new Font("Microsoft Sans Serif", 2088.0f / G.DpiX, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            mLabelAzimuthValue.Font = new Font("Microsoft Sans Serif", 4608.0f / G.DpiX, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            mLabelRGD.Font = new Font("Microsoft Sans Serif", 2088.0f / G.DpiX, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            mLabelRGDValue.Font = new Font("Microsoft Sans Serif", 4608.0f / G.DpiX, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // Fonts are set before the base paint so the labels are laid out with the new sizes.
            base.OnPaint(e);
        }
        #endregion
        #endregion
        #region closing event
        /// <summary>
        /// closing event just to say that we don't close but only hide this windos
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender", Justification = "Param forced by Interface.")]
        private void LVOScopeInfoCloseUp_Closing(object sender, CancelEventArgs e)
        {
            FormClosingEventArgs closingArgs = e as FormClosingEventArgs;
            // Closes for reasons other than the user, such as application exit, go through
            // unchanged; CloseReason.None, or arguments with no reason at all, are treated as a
            // user close.
            if (closingArgs != null && closingArgs.CloseReason != CloseReason.UserClosing && closingArgs.CloseReason != CloseReason.None)
            {
                return;
            }
            // Hiding and cancelling keeps the form and its labels alive, so RGDText and
            // AzimuthText stay usable after the user closes the window.
            Hide();
            e.Cancel = true;
        }
        #endregion
        #region Designer Function
        /// <summary>
        /// Initialize all the controls, must be called in the constructor!
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mLabelAzimuth = new RaltaLia.Windows.Forms.LVLabel();
            this.mLabelRGD = new RaltaLia.Windows.Forms.LVLabel();
            this.mLabelAzimuthValue = new RaltaLia.Windows.Forms.LVLabel();
            this.mLabelRGDValue = new RaltaLia.Windows.Forms.LVLabel();
            this.mLVLanguagePropertyProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            this.mHelpProvider.HelpNamespace = "";
            // 
            // mLabelAzimuth
            // 
            //Font shown in the widget should be independant from the screen resolution
            this.mLabelAzimuth.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mLabelAzimuth.ForeColor = System.Drawing.Color.White;
            this.mLabelAzimuth.Location = new System.Drawing.Point(16, 144);
            this.mLabelAzimuth.Name = "mLabelAzimuth";
            this.mLabelAzimuth.Size = new System.Drawing.Size(726, 40);
            this.mLabelAzimuth.TabIndex = 0;
            this.mLabelAzimuth.Text = "Azimuth";
            this.mLabelAzimuth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLVLanguagePropertyProvider.SetTranslationID(this.mLabelAzimuth, "LKEY_51");
            // 
            // mLabelRGD
            // 
            //Font shown in the widget should be independant from the screen resolution
            this.mLabelRGD.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mLabelRGD.ForeColor = System.Drawing.Color.White;
            this.mLabelRGD.Location = new System.Drawing.Point(16, 24);
            this.mLabelRGD.Name = "mLabelRGD";
            this.mLabelRGD.Size = new System.Drawing.Size(726, 40);
            this.mLabelRGD.TabIndex = 1;
            this.mLabelRGD.Text = "Range Gate Distance";
            this.mLabelRGD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLVLanguagePropertyProvider.SetTranslationID(this.mLabelRGD, "LKEY_50");
            // 
            // mLabelAzimuthValue
            // 
            //Font shown in the widget should be independant from the screen resolution
            this.mLabelAzimuthValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mLabelAzimuthValue.ForeColor = System.Drawing.Color.White;
            this.mLabelAzimuthValue.Location = new System.Drawing.Point(64, 192);
            this.mLabelAzimuthValue.Name = "mLabelAzimuthValue";
            this.mLabelAzimuthValue.Size = new System.Drawing.Size(376, 56);
            this.mLabelAzimuthValue.TabIndex = 2;
            this.mLabelAzimuthValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mLabelRGDValue
            //Font shown in the widget should be independant from the screen resolution
            // 
            this.mLabelRGDValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mLabelRGDValue.ForeColor = System.Drawing.Color.White;
            this.mLabelRGDValue.Location = new System.Drawing.Point(64, 72);
            this.mLabelRGDValue.Name = "mLabelRGDValue";
            this.mLabelRGDValue.Size = new System.Drawing.Size(376, 56);
            this.mLabelRGDValue.TabIndex = 3;
            this.mLabelRGDValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LVOScopeInfoCloseUp
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(754, 266);
            this.Controls.Add(this.mLabelRGDValue);
            this.Controls.Add(this.mLabelAzimuthValue);
            this.Controls.Add(this.mLabelRGD);
            this.Controls.Add(this.mLabelAzimuth);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.HelpFileName = "LVRTS0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\View Menu On OScope.htm");
            this.HelpKeyword = "Html\\View Menu On OScope.htm";
            this.HelpNamespace = "";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVOScopeInfoCloseUp";
            this.mHelpProvider.SetShowHelp(this, true);
            this.Text = "Magnified Numeric Values";
            this.TopMost = true;
            this.mLVLanguagePropertyProvider.SetTranslationID(this, "LKEY_48");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.LVOScopeInfoCloseUp_Closing);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
