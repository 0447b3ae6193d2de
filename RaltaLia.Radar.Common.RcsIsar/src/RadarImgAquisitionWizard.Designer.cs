using System;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Localization;
using RaltaLia.Radar.Common.RcsIsar.Resources.Translation;

namespace RaltaLia.Radar.Common.RcsIsar
{
    partial class RadarImgAquisitionWizard
    {
        private System.ComponentModel.IContainer components = null;
        protected TabControl wizardTabs;
        protected TabPage tabInitialization;
        protected Button nextTabButton;
        protected RichTextBox richTextBox1;
        protected Button previousTabButton;
        protected TabPage tabInstallPlate;
        protected TabPage tabAdjustOrigin;
        protected TabPage tabPositionCursor;
        protected TabPage tabInstallTarget;
        protected TabPage tabAdjustGain;
        protected TabPage tabAcquireTarget;
        protected TabPage tabRemoveTarget;
        protected TabPage tabAcquireClutter;
        protected TabPage tabInstallReference;
        protected TabPage tabAcquireReference;
        protected Button finishButton;
        protected Button resetButton;
        protected Button targetAcqButton;
        protected Button clutterAcqButton;
        protected TabPage tabComplete;
        protected Button acqRefbutton;
        protected LVGraphicPanel wizardGraphPanel;
        protected LVLanguagePropertyProvider languagePropertyProvider;
        protected DockPanel dockPanel;

        protected override void Dispose(bool disposing)
        {
            LVLanguage.Translate -= new System.EventHandler(this.OnTranslate);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Интегрированный код конструктора
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadarImgAquisitionWizard));
            this.wizardTabs = new System.Windows.Forms.TabControl();
            this.tabInitialization = new System.Windows.Forms.TabPage();
            this.tabInstallPlate = new System.Windows.Forms.TabPage();
            this.tabAdjustOrigin = new System.Windows.Forms.TabPage();
            this.tabPositionCursor = new System.Windows.Forms.TabPage();
            this.tabInstallTarget = new System.Windows.Forms.TabPage();
            this.tabAdjustGain = new System.Windows.Forms.TabPage();
            this.tabAcquireTarget = new System.Windows.Forms.TabPage();
            this.targetAcqButton = new System.Windows.Forms.Button();
            this.tabRemoveTarget = new System.Windows.Forms.TabPage();
            this.tabAcquireClutter = new System.Windows.Forms.TabPage();
            this.clutterAcqButton = new System.Windows.Forms.Button();
            this.tabInstallReference = new System.Windows.Forms.TabPage();
            this.tabAcquireReference = new System.Windows.Forms.TabPage();
            this.acqRefbutton = new System.Windows.Forms.Button();
            this.tabComplete = new System.Windows.Forms.TabPage();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.wizardGraphPanel = new RaltaLia.Windows.Forms.LVGraphicPanel();
            this.nextTabButton = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.previousTabButton = new System.Windows.Forms.Button();
            this.finishButton = new System.Windows.Forms.Button();
            this.resetButton = new System.Windows.Forms.Button();
            this.languagePropertyProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.wizardTabs.SuspendLayout();
            this.tabAcquireTarget.SuspendLayout();
            this.tabAcquireClutter.SuspendLayout();
            this.tabAcquireReference.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardTabs
            // 
            this.wizardTabs.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.wizardTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardTabs.Controls.Add(this.tabInitialization);
            this.wizardTabs.Controls.Add(this.tabInstallPlate);
            this.wizardTabs.Controls.Add(this.tabAdjustOrigin);
            this.wizardTabs.Controls.Add(this.tabPositionCursor);
            this.wizardTabs.Controls.Add(this.tabInstallTarget);
            this.wizardTabs.Controls.Add(this.tabAdjustGain);
            this.wizardTabs.Controls.Add(this.tabAcquireTarget);
            this.wizardTabs.Controls.Add(this.tabRemoveTarget);
            this.wizardTabs.Controls.Add(this.tabAcquireClutter);
            this.wizardTabs.Controls.Add(this.tabInstallReference);
            this.wizardTabs.Controls.Add(this.tabAcquireReference);
            this.wizardTabs.Controls.Add(this.tabComplete);
            this.wizardTabs.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.wizardTabs.ItemSize = new System.Drawing.Size(30, 120);
            this.wizardTabs.Location = new System.Drawing.Point(0, 0);
            this.wizardTabs.Multiline = true;
            this.wizardTabs.Name = "wizardTabs";
            this.wizardTabs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.wizardTabs.SelectedIndex = 0;
            this.wizardTabs.Size = new System.Drawing.Size(1580, 625);
            this.wizardTabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.wizardTabs.TabIndex = 2;
            this.wizardTabs.TabStop = false;
            this.wizardTabs.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnWizardTabsDrawItem);
            this.wizardTabs.SelectedIndexChanged += new System.EventHandler(this.OnWizardTabsSelectedIndexChanged);
            this.wizardTabs.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.OnWizardTabDeselecting);
            // 
            // tabInitialization
            // 
            this.tabInitialization.Location = new System.Drawing.Point(124, 4);
            this.tabInitialization.Name = "tabInitialization";
            this.tabInitialization.Padding = new System.Windows.Forms.Padding(3);
            this.tabInitialization.Size = new System.Drawing.Size(1452, 617);
            this.tabInitialization.TabIndex = 0;
            this.tabInitialization.Text = LVLanguage.GetText("TabInitializationLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabInitialization, "TabInitializationLabel");
            this.tabInitialization.UseVisualStyleBackColor = true;
            // 
            // tabInstallPlate
            // 
            this.tabInstallPlate.Location = new System.Drawing.Point(124, 4);
            this.tabInstallPlate.Name = "tabInstallPlate";
            this.tabInstallPlate.Padding = new System.Windows.Forms.Padding(3);
            this.tabInstallPlate.Size = new System.Drawing.Size(1452, 617);
            this.tabInstallPlate.TabIndex = 1;
            this.tabInstallPlate.Text = LVLanguage.GetText("TabInstallPlateLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabInstallPlate, "TabInstallPlateLabel");
            this.tabInstallPlate.UseVisualStyleBackColor = true;
            // 
            // tabAdjustOrigin
            // 
            this.tabAdjustOrigin.Location = new System.Drawing.Point(124, 4);
            this.tabAdjustOrigin.Name = "tabAdjustOrigin";
            this.tabAdjustOrigin.Size = new System.Drawing.Size(1452, 617);
            this.tabAdjustOrigin.TabIndex = 2;
            this.tabAdjustOrigin.Text = LVLanguage.GetText("TabAdjustOriginLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabAdjustOrigin, "TabAdjustOriginLabel");
            this.tabAdjustOrigin.UseVisualStyleBackColor = true;
            // 
            // tabPositionCursor
            // 
            this.tabPositionCursor.Location = new System.Drawing.Point(124, 4);
            this.tabPositionCursor.Name = "tabPositionCursor";
            this.tabPositionCursor.Size = new System.Drawing.Size(1452, 617);
            this.tabPositionCursor.TabIndex = 3;
            this.tabPositionCursor.Text = LVLanguage.GetText("TabPositionCursorLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabPositionCursor, "TabPositionCursorLabel");
            this.tabPositionCursor.UseVisualStyleBackColor = true;
            // 
            // tabInstallTarget
            // 
            this.tabInstallTarget.Location = new System.Drawing.Point(124, 4);
            this.tabInstallTarget.Name = "tabInstallTarget";
            this.tabInstallTarget.Size = new System.Drawing.Size(1452, 617);
            this.tabInstallTarget.TabIndex = 4;
            this.tabInstallTarget.Text = LVLanguage.GetText("TabInstallTargetLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabInstallTarget, "TabInstallTargetLabel");
            this.tabInstallTarget.UseVisualStyleBackColor = true;
            // 
            // tabAdjustGain
            // 
            this.tabAdjustGain.Location = new System.Drawing.Point(124, 4);
            this.tabAdjustGain.Name = "tabAdjustGain";
            this.tabAdjustGain.Size = new System.Drawing.Size(1452, 617);
            this.tabAdjustGain.TabIndex = 5;
            this.tabAdjustGain.Text = LVLanguage.GetText("TabAdjustGainLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabAdjustGain, "TabAdjustGainLabel");
            this.tabAdjustGain.UseVisualStyleBackColor = true;
            // 
            // tabAcquireTarget
            // 
            this.tabAcquireTarget.Controls.Add(this.targetAcqButton);
            this.tabAcquireTarget.Location = new System.Drawing.Point(124, 4);
            this.tabAcquireTarget.Name = "tabAcquireTarget";
            this.tabAcquireTarget.Size = new System.Drawing.Size(1452, 617);
            this.tabAcquireTarget.TabIndex = 6;
            this.tabAcquireTarget.Text = LVLanguage.GetText("TabAcquireTargetLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabAcquireTarget, "TabAcquireTargetLabel");
            this.tabAcquireTarget.UseVisualStyleBackColor = true;
            // 
            // targetAcqButton
            // 
            this.targetAcqButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.targetAcqButton.Location = new System.Drawing.Point(532, 582);
            this.targetAcqButton.Name = "targetAcqButton";
            this.targetAcqButton.Size = new System.Drawing.Size(110, 23);
            this.targetAcqButton.TabIndex = 0;
            this.targetAcqButton.Text = LVLanguage.GetText("TargetAcqButton", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.targetAcqButton, "TargetAcqButton");
            this.targetAcqButton.UseVisualStyleBackColor = true;
            this.targetAcqButton.Click += new System.EventHandler(this.OnTargetAcqButtonClick);
            // 
            // tabRemoveTarget
            // 
            this.tabRemoveTarget.Location = new System.Drawing.Point(124, 4);
            this.tabRemoveTarget.Name = "tabRemoveTarget";
            this.tabRemoveTarget.Size = new System.Drawing.Size(1452, 617);
            this.tabRemoveTarget.TabIndex = 7;
            this.tabRemoveTarget.Text = LVLanguage.GetText("TabRemoveTargetLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabRemoveTarget, "TabRemoveTargetLabel");
            this.tabRemoveTarget.UseVisualStyleBackColor = true;
            // 
            // tabAcquireClutter
            // 
            this.tabAcquireClutter.Controls.Add(this.clutterAcqButton);
            this.tabAcquireClutter.Location = new System.Drawing.Point(124, 4);
            this.tabAcquireClutter.Name = "tabAcquireClutter";
            this.tabAcquireClutter.Size = new System.Drawing.Size(1452, 617);
            this.tabAcquireClutter.TabIndex = 8;
            this.tabAcquireClutter.Text = LVLanguage.GetText("TabAcquireClutterLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabAcquireClutter, "TabAcquireClutterLabel");
            this.tabAcquireClutter.UseVisualStyleBackColor = true;
            // 
            // clutterAcqButton
            // 
            this.clutterAcqButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.clutterAcqButton.Location = new System.Drawing.Point(532, 582);
            this.clutterAcqButton.Name = "clutterAcqButton";
            this.clutterAcqButton.Size = new System.Drawing.Size(110, 23);
            this.clutterAcqButton.TabIndex = 1;
            this.clutterAcqButton.Text = LVLanguage.GetText("ClutterAcqButton", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.clutterAcqButton, "ClutterAcqButton");
            this.clutterAcqButton.UseVisualStyleBackColor = true;
            this.clutterAcqButton.Click += new System.EventHandler(this.OnClutterAcqButtonClick);
            // 
            // tabInstallReference
            // 
            this.tabInstallReference.Location = new System.Drawing.Point(124, 4);
            this.tabInstallReference.Name = "tabInstallReference";
            this.tabInstallReference.Size = new System.Drawing.Size(1452, 617);
            this.tabInstallReference.TabIndex = 9;
            this.tabInstallReference.Text = LVLanguage.GetText("TabInstallReferenceLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabInstallReference, "TabInstallReferenceLabel");
            this.tabInstallReference.UseVisualStyleBackColor = true;
            // 
            // tabAcquireReference
            // 
            this.tabAcquireReference.Controls.Add(this.acqRefbutton);
            this.tabAcquireReference.Location = new System.Drawing.Point(124, 4);
            this.tabAcquireReference.Name = "tabAcquireReference";
            this.tabAcquireReference.Size = new System.Drawing.Size(1452, 617);
            this.tabAcquireReference.TabIndex = 10;
            this.tabAcquireReference.Text = LVLanguage.GetText("TabAcquireReferenceLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabAcquireReference, "TabAcquireReferenceLabel");
            this.tabAcquireReference.UseVisualStyleBackColor = true;
            // 
            // acqRefbutton
            // 
            this.acqRefbutton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.acqRefbutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqRefbutton.Location = new System.Drawing.Point(532, 582);
            this.acqRefbutton.Name = "acqRefbutton";
            this.acqRefbutton.Size = new System.Drawing.Size(110, 23);
            this.acqRefbutton.TabIndex = 1;
            this.acqRefbutton.Text = LVLanguage.GetText("AcqRefButton", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.acqRefbutton, "AcqRefbutton");
            this.acqRefbutton.UseVisualStyleBackColor = true;
            this.acqRefbutton.Click += new System.EventHandler(this.OnAcqRefButtonClick);
            // 
            // tabComplete
            // 
            this.tabComplete.Location = new System.Drawing.Point(124, 4);
            this.tabComplete.Name = "tabComplete";
            this.tabComplete.Size = new System.Drawing.Size(1452, 617);
            this.tabComplete.TabIndex = 11;
            this.tabComplete.Text = LVLanguage.GetText("TabCompleteLabel", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.tabComplete, "TabCompleteLabel");
            this.tabComplete.UseVisualStyleBackColor = true;
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DockTabStatusDocument = false;
            this.dockPanel.DockTabStatusToolWindow = false;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dockPanel.Location = new System.Drawing.Point(1287, 440);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(283, 179);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Skin = dockPanelSkin1;
            this.dockPanel.TabIndex = 15;
            // 
            // wizardGraphPanel
            // 
            this.wizardGraphPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardGraphPanel.BackColor = System.Drawing.SystemColors.Window;
            this.wizardGraphPanel.EastPanelcolor = System.Drawing.SystemColors.Window;
            this.wizardGraphPanel.EastPanelWidth = 50;
            this.wizardGraphPanel.Location = new System.Drawing.Point(130, 12);
            this.wizardGraphPanel.MainPanelcolor = System.Drawing.Color.White;
            this.wizardGraphPanel.Name = "wizardGraphPanel";
            this.wizardGraphPanel.NorthPanelcolor = System.Drawing.SystemColors.Window;
            this.wizardGraphPanel.NorthPanelWidth = 14;
            this.wizardGraphPanel.OrderingDraw = false;
            this.wizardGraphPanel.ScalePanel = 1;
            this.wizardGraphPanel.ScrollablePanel = false;
            this.wizardGraphPanel.SelectableCurve = false;
            this.wizardGraphPanel.Size = new System.Drawing.Size(1151, 573);
            this.wizardGraphPanel.SouthPanelcolor = System.Drawing.SystemColors.Window;
            this.wizardGraphPanel.SouthPanelWidth = 40;
            this.wizardGraphPanel.TabIndex = 0;
            this.wizardGraphPanel.WestPanelcolor = System.Drawing.SystemColors.Window;
            this.wizardGraphPanel.WestPanelWidth = 60;
            this.wizardGraphPanel.CenterPanelObjMouseDown += new RaltaLia.Windows.Forms.ObjectClick(this.OnCenterPanelObjMouseDown);
            this.wizardGraphPanel.CenterPanelObjMove += new RaltaLia.Windows.Forms.ObjectMove(this.OnCenterPanelObjMove);
            // 
            // nextTabButton
            // 
            this.nextTabButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextTabButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nextTabButton.Location = new System.Drawing.Point(1368, 631);
            this.nextTabButton.Name = "nextTabButton";
            this.nextTabButton.Size = new System.Drawing.Size(75, 23);
            this.nextTabButton.TabIndex = 1;
            this.nextTabButton.Text = LVLanguage.GetText("NextTabButton", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.nextTabButton, "NextTabButton");
            this.nextTabButton.UseVisualStyleBackColor = true;
            this.nextTabButton.Click += new System.EventHandler(this.OnNextTabButtonClick);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.richTextBox1.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.Location = new System.Drawing.Point(1287, 11);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(284, 423);
            this.richTextBox1.TabIndex = 3;
            this.richTextBox1.Text = "";
            // 
            // previousTabButton
            // 
            this.previousTabButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.previousTabButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previousTabButton.Location = new System.Drawing.Point(1287, 631);
            this.previousTabButton.Name = "previousTabButton";
            this.previousTabButton.Size = new System.Drawing.Size(75, 23);
            this.previousTabButton.TabIndex = 0;
            this.previousTabButton.Text = LVLanguage.GetText("PreviousTabButton", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.previousTabButton, "PreviousTabButton");
            this.previousTabButton.UseVisualStyleBackColor = true;
            this.previousTabButton.Click += new System.EventHandler(this.OnPreviousTabButtonClick);
            // 
            // finishButton
            // 
            this.finishButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.finishButton.Enabled = false;
            this.finishButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.finishButton.Location = new System.Drawing.Point(1501, 631);
            this.finishButton.Name = "finishButton";
            this.finishButton.Size = new System.Drawing.Size(75, 23);
            this.finishButton.TabIndex = 3;
            this.finishButton.Text = LVLanguage.GetText("FinishButton", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.finishButton, "FinishButton");
            this.finishButton.UseVisualStyleBackColor = true;
            this.finishButton.Click += new System.EventHandler(this.OnFinishButtonClick);
            // 
            // resetButton
            // 
            this.resetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.resetButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resetButton.Location = new System.Drawing.Point(24, 631);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(75, 23);
            this.resetButton.TabIndex = 4;
            this.resetButton.Text = LVLanguage.GetText("ResetButton", System.Reflection.Assembly.GetExecutingAssembly());
            this.languagePropertyProvider.SetTranslationID(this.resetButton, "ResetButton");
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.OnResetButtonClick);
            // 
            // RadarImgAquisitionWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1582, 658);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.wizardGraphPanel);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.finishButton);
            this.Controls.Add(this.nextTabButton);
            this.Controls.Add(this.previousTabButton);
            this.Controls.Add(this.wizardTabs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RadarImgAquisitionWizard";
            this.ShowInTaskbar = false;
            this.Text = LVLanguage.GetText("WizardDialogTitle", System.Reflection.Assembly.GetExecutingAssembly());
            this.wizardTabs.ResumeLayout(false);
            this.tabAcquireTarget.ResumeLayout(false);
            this.tabAcquireClutter.ResumeLayout(false);
            this.tabAcquireReference.ResumeLayout(false);
            LVLanguage.Translate += new System.EventHandler(this.OnTranslate);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
