using System.Linq;
using System.Windows.Forms;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.Scope
{
    /// <summary>
    /// Docked panel showing the scope settings in the property grid its subclass adds; closing it
    /// only hides it.
    /// </summary>
    public class ScopeNewSettingsPanel : DockContent
    {
        protected string strRes = "";           // Resources Name
        protected string strKey = "";           // Resources Key

        private LVPropertyGrid Grid
        {
            get { return Controls.OfType<LVPropertyGrid>().FirstOrDefault(); }
        }

        /// <summary>Shows the setting translated in the grid; the grid redraws when the setting asks.</summary>
        public void InitGrid(Setting setting)
        {
            setting.RefreshNotification += (sender, e) => RefreshGrid();
            setting.Translate();
            Grid.SelectedObject = setting;
            RefreshGrid();
        }

        public void RefreshGrid()
        {
            if (Grid != null)
                LVThreadSafe.Refresh(Grid);
        }

        protected void OnClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Steps the selected setting by one [Step] per wheel notch (the fine step with Ctrl) when
        /// its converter is an IStepConverter and it is not read-only.
        /// </summary>
        protected void OnMouseWheel(object sender, MouseEventArgs e)
        {
            LVPropertyGrid grid = Grid;
            if (IsDisposed || grid == null || !(grid.SelectedObject is Setting setting) || grid.SelectedGridItem?.PropertyDescriptor == null)
                return;
            SettingModifier sm = setting[grid.SelectedGridItem.PropertyDescriptor.Name];
            if (sm.Converter is IStepConverter converter && !sm.ReadOnly)
            {
                converter.MouseWheel((int)(e.Delta / 120f), e.X, e.Y, ModifierKeys == Keys.Control, sm);
                RefreshGrid();
            }
        }
    }
}
