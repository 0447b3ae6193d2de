using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Instruments.Scope;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using System.Diagnostics;
using System.IO;
using RaltaLia.Acq.Rtm;
using RaltaLia.SyriLio.ScopeRts.LocalExceptions;
using RaltaLia.SyriLio.ScopeRts.Resources.Translation;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.Utilitaries.ValuesTypes;
using RaltaLia;
using RaltaLia.Instruments.Scope.SubClasses;
using RaltaLia.SyriLio.BeldaVia.Importation;
using Microsoft.Win32;
using RaltaLia.Acq.Rt;
using RaltaLia.SyriLio.ScopeRts;

namespace RaltaLia.SyriLio.ScopeRts
{
    public partial class ScopeRtsModuleForm : ScopeModuleForm
    {
        private ScopeRtsNewSettings scopeRtsNewSettings;
        private System.ComponentModel.IContainer components;

        public override void InitGraphicPanel()
        {
            this.scopeGraphicPanel = new ScopeRtsGraphicPanel(scopeRtsNewSettings = (ScopeRtsNewSettings)scopeNewSettings);
        }

        protected override void Initialize()
        {
            ((Setting)(scopeRtsNewSettings))["RefreshMode"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

            this.scopeSettingsPanel = new ScopeRtsNewSettingsPanel();
            languageProvider.SetTranslationID((Control)scopeSettingsPanel, "LKEY_108");
            scopeSettingsPanel.Text = LVLanguage.GetText("LKEY_108", System.Reflection.Assembly.GetExecutingAssembly());

            this.colorSettingsForm = new ScopeColorSettingsForm();
            languageProvider.SetTranslationID((Control)colorSettingsForm, "LKEY_211");

            colorSettingsForm.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            colorSettingsForm.Show(dockPanel, DockState.Float);
            colorSettingsForm.Hide();

            scopeSettingsPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            scopeSettingsPanel.InitGrid((Setting)scopeRtsNewSettings);
            scopeSettingsPanel.Show(dockPanel, DockState.DockLeft);
            this.scopeGraphicPanel.DockAreas = DockAreas.Document;
            this.scopeGraphicPanel.Show(dockPanel, DockState.Document);
            SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
            Activated -= new EventHandler(base.OnActivated);
        }

        protected override void OnTick(object sender, EventArgs e)
        {
            float case1;

            if (((Int32)((Setting)scopeRtsNewSettings)["XYMode"].Value) == (Int32)ScopeNewSettings.OnOffEnum.Off)
            {
                if (((Int32)((Setting)scopeRtsNewSettings)["TimeBase"].Value) == (Int32)ScopeNewSettings.TimeBaseEnum.Custom)
                {
                    float value1 = (float)((Setting)scopeRtsNewSettings)["CustomTimeBaseValue"].Value;
                    Int32 unit1 = (Int32)((Setting)scopeRtsNewSettings)["CustomTimeBaseUnit"].Value;
                    case1 = value1 * unit1;
                }
                else
                {
                    case1 = (Int32)((Setting)scopeRtsNewSettings)["TimeBase"].Value;
                }

                case1 = ((case1 / 1000000) * 40);
            }
            else
            {
                if (((Int32)((Setting)scopeRtsNewSettings)["XYSampling"].Value) == (Int32)ScopeNewSettings.XYSamplingEnum.Custom)
                {
                    float value2 = (float)((Setting)scopeRtsNewSettings)["CustomSamplingValue"].Value;
                    Int32 unit2 = (Int32)((Setting)scopeRtsNewSettings)["CustomSamplingUnit"].Value;
                    case1 = value2 * unit2 * 50;
                }
                else
                {
                    case1 = (Int32)((Setting)scopeRtsNewSettings)["XYSampling"].Value;
                }
                case1 = ((case1 / 1000000) * 40);
            }

            timer.Interval = case1 < 100 ? 100 : (Int32)case1;
            scopeRtsNewSettings.Refresh();
        }

        protected override void ProcessCommand(string id)
        {
            float case1;

            if (((Int32)((Setting)scopeRtsNewSettings)["XYMode"].Value) == (Int32)ScopeNewSettings.OnOffEnum.Off)
            {
                if (((Int32)((Setting)scopeRtsNewSettings)["TimeBase"].Value) == (Int32)ScopeNewSettings.TimeBaseEnum.Custom)
                {
                    float value1 = (float)((Setting)scopeRtsNewSettings)["CustomTimeBaseValue"].Value;
                    Int32 unit1 = (Int32)((Setting)scopeRtsNewSettings)["CustomTimeBaseUnit"].Value;
                    case1 = value1 * unit1;
                }
                else
                {
                    case1 = (Int32)((Setting)scopeRtsNewSettings)["TimeBase"].Value;
                }

                case1 = ((case1 / 1000000) * 40);
            }
            else
            {
                if (((Int32)((Setting)scopeRtsNewSettings)["XYSampling"].Value) == (Int32)ScopeNewSettings.XYSamplingEnum.Custom)
                {
                    float value2 = (float)((Setting)scopeRtsNewSettings)["CustomSamplingValue"].Value;
                    Int32 unit2 = (Int32)((Setting)scopeRtsNewSettings)["CustomSamplingUnit"].Value;
                    case1 = value2 * unit2 * 50;
                }
                else
                {
                    case1 = (Int32)((Setting)scopeRtsNewSettings)["XYSampling"].Value;
                }
                case1 = ((case1 / 1000000) * 40);
            }

            try
            {
                switch (id)
                {
                    case "File.Close":
                        Close();
                        break;
                    case "File.Print":
                        Application.DoEvents();
                        PrintDialog printDialogue = new PrintDialog
                        {
                            Document = printDocument
                        };
                        printDocument.PrintController = new System.Drawing.Printing.StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
                        if (printDialogue.ShowDialog() == DialogResult.OK)
                        {
                            printDocument.Print();
                        }
                        break;
                    case "File.PrintSetup":
                        Application.DoEvents();
                        PageSetupDialog setupDlg = new PageSetupDialog
                        {
                            MinMargins = new System.Drawing.Printing.Margins(0, 0, 0, 0),
                            AllowMargins = false,
                            Document = printDocument
                        };
                        setupDlg.ShowDialog();
                        break;
                    case "File.PrintPreview":
                        Application.DoEvents();
                        PrintPreviewDialog dialog = new PrintPreviewDialog();
                        dialog.Document = printDocument;
                        printDocument.PrintController = new System.Drawing.Printing.StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
                        dialog.PrintPreviewControl.Columns = 2;
                        dialog.PrintPreviewControl.Rows = 1;
                        dialog.FormBorderStyle = FormBorderStyle.Fixed3D;
                        if (WindowState == FormWindowState.Maximized)
                        {
                            dialog.WindowState = FormWindowState.Maximized;
                        }
                        else
                        {
                            dialog.SetBounds(20, 20, this.Width, this.Height);
                        }
                        dialog.ShowDialog();
                        scopeGraphicPanel.Refresh();
                        break;
                    case "View.ScopeSettings":
                        ShowScopeSettingsPanel();
                        break;
                    case "View.ColorSettings":
                        ShowColorSettingsPanel();
                        break;
                    case "View.Refresh":
                        timer.Stop();
                        ((Setting)(scopeRtsNewSettings))["RefreshMode"].Value = ScopeNewSettings.RefreshModeEnum.Refresh;
                        break;
                    case "View.ContinuousRefresh":
                        if (scopeRtsNewSettings.RefreshMode == ScopeNewSettings.RefreshModeEnum.ContinuousRefresh)
                        {
                            timer.Stop();
                            ((Setting)(scopeRtsNewSettings))["RefreshMode"].Value = ScopeNewSettings.RefreshModeEnum.Stopped;
                        }
                        else
                        {
                            timer.Interval = case1 < 100 ? 100 : (Int32)Math.Round(case1);
                            timer.Start();
                            ((Setting)(scopeRtsNewSettings))["RefreshMode"].Value = ScopeNewSettings.RefreshModeEnum.ContinuousRefresh;
                        }
                        break;
                    case "Options.AutoScale":
                        scopeGraphicPanel.DoAutoScale();
                        break;
                    case "Help.Contents":
                        Help.ShowHelp(this, mHelpProvider.HelpNamespace);
                        break;
                    case "Help.About":
                        aboutForm.ShowDialog();
                        break;
                    case "Help.HomePage":
                        LVApp.GetApp(typeof(Instruments.Scope.Scope)).OpenBrowser("http://www.instruments.example");
                        break;
                    case "Help.ContactTechSupport":
                        LVApp.GetApp(typeof(Instruments.Scope.Scope)).OpenEmailClient("support@instruments.example", null, null, LVLanguage.GetText("LKEY_216", System.Reflection.Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_217", System.Reflection.Assembly.GetExecutingAssembly()));
                        break;
                    case "StoreMem1":
                        scopeGraphicPanel.StoreMemory(0);
                        scopeRtsNewSettings.SetReadOnly("ViewMemories", false);
                        ((Setting)(scopeRtsNewSettings))["Mem1Enabled"].Value = EnabledDisabledEnum.Enabled;
                        scopeSettingsPanel.Refresh();
                        break;
                    case "StoreMem2":
                        scopeGraphicPanel.StoreMemory(1);
                        scopeRtsNewSettings.SetReadOnly("ViewMemories", false);
                        ((Setting)(scopeRtsNewSettings))["Mem2Enabled"].Value = EnabledDisabledEnum.Enabled;
                        scopeSettingsPanel.Refresh();
                        break;
                    default:
                        Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
                        break;
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, Resources.Translation.Strings.LKEY_205);
            }
        }

        private void OnSettingsChanged(Object sender, SettingEventArgs args)
        {
            if (args.Setting.Name == "RefreshMode")
            {
                SynchronizeRefresh();
            }
        }

        public override void ResetSettings()
        {
            scopeRtsNewSettings.ResetSettings();
            scopeSettingsPanel.RefreshGrid();

            scopeGraphicPanel.SynchronizeCursorsWithSettings();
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ScopeRtsModuleForm";
        }
        #endregion
    }
}
