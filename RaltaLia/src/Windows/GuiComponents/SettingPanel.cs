/*
 * Shows one Setting in a categorized property grid and lets the mouse wheel step the selected
 * value. InitGrid subscribes to refresh notifications and translates before showing, while
 * translation events re-translate and refresh. The wheel handler, hooked on both panel and grid,
 * hands wheel notches and the Ctrl state to the selected property's step converter.
 */
using System;
using System.Windows.Forms;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.App
{
    /// <summary>Docked panel showing a Setting in a property grid; the mouse wheel steps the selected value.</summary>
    public class SettingPanel : DockContent
    {
        private LVPropertyGrid propertyGrid = new LVPropertyGrid { Dock = DockStyle.Fill, PropertySort = PropertySort.Categorized, ToolbarVisible = false, HelpVisible = false };

        public SettingPanel()
        {
            Controls.Add(propertyGrid);
            MouseWheel += OnMouseWheel;
            propertyGrid.MouseWheel += OnMouseWheel;
        }

        public void InitGrid(Setting setting)
        {
            // Subscribes again on every call, so calling InitGrid twice with the same setting
            // refreshes twice per notification.
            setting.RefreshNotification += (sender, e) => RefreshGrid();
            setting.Translate();
            propertyGrid.SelectedObject = setting;
            RefreshGrid();
        }

        public void RefreshGrid()
        {
            LVThreadSafe.Refresh(propertyGrid);
        }

        public override void OnTranslate(object sender, EventArgs e)
        {
            base.OnTranslate(sender, e);
            Translate();
        }

        /// <summary>Re-reads the translated names of the shown setting.</summary>
        public void Translate()
        {
            (propertyGrid.SelectedObject as Setting)?.Translate();
            RefreshGrid();
        }

        /// <summary>Steps the selected value through its IStepConverter (fine step with Ctrl).</summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Returns when nothing is selected, for example when a category row is selected.
            if (IsDisposed || !(propertyGrid.SelectedObject is Setting setting) || propertyGrid.SelectedGridItem?.PropertyDescriptor == null) return;
            SettingModifier modifier = setting[propertyGrid.SelectedGridItem.PropertyDescriptor.Name];
            // The interface is looked up by name on the converter's Type; the step then goes
            // through the Converter instance.
            if (modifier.TypeConverter?.GetInterface("IStepConverter") == null || modifier.ReadOnly) return;
            ((IStepConverter)modifier.Converter).MouseWheel(e.Delta / 120, e.X, e.Y, ModifierKeys == Keys.Control, modifier);
            // The step count is whole notches: a Delta of -240 gives -2, and a partial delta below
            // 120 gives 0.
            RefreshGrid();
        }
    }
}
