/*
 * Shows a Setting object in a property grid, puts translated text into the panel title and the
 * grid, and lets the mouse wheel step the selected value. Callers construct the panel and then
 * call InitGrid, which binds the setting, listens for its refresh notifications, translates it and
 * displays it. A wheel turn over a property goes through the setting's modifier to its step
 * converter, and the grid is then redrawn.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;


using RaltaLia;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

namespace DualSpectrum
{
	/// <summary>
	/// Paramaters from Control Panel
	/// </summary>
	public class DualSpectrumSettingsPanel : LVPropertyGrid
	{
		protected string			strRes = "";			// Resources Name
		protected string			strKey = "";			// Resources Key
		private PropertyBag			selectedBag = new PropertyBag();

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.Container components = null;

		public DualSpectrumSettingsPanel(Assembly assmbly, string ressources, string key) : this()
		{
			this.strRes = ressources;
			this.strKey = key;
			// The title is looked up only when both the resource name and the key are set;
			// otherwise Text keeps its current value.
			if ((strRes != "")&&(strKey != ""))
				Text = Setting.GetText(assmbly, strRes, strKey);

			this.SelectedGridItemChanged+=new SelectedGridItemChangedEventHandler(OnSelectedItemChanged);
			this.PropertyValueChanged+=new PropertyValueChangedEventHandler(OnValueChanged);
		}

		public DualSpectrumSettingsPanel() : base()
		{
			InitializeComponent();

			this.MouseWheel+=new MouseEventHandler(OnMouseWheel);
			this.PropertyValueChanged+=new PropertyValueChangedEventHandler(OnValueChanged);
			this.SelectedGridItemChanged+=new SelectedGridItemChangedEventHandler(OnSelectedItemChanged);
		}

		
		/// <summary>
		/// Translate runs before SelectedObject is assigned, so the grid is built with translated
		/// names, and the subscription lets the setting force later redraws through
		/// OnRefreshNotification.
		/// </summary>
		public void InitGrid(Setting setting)
		{
			setting.RefreshNotification+=new EventHandler(OnRefreshNotification);
			setting.Translate();
			SelectedObject = setting;
			RefreshGrid();
		}

		public void CollapseAllItems()
		{
			CollapseAllGridItems();
		}

		/// <summary>
		/// Climbs from the current selection to the root, then counts its top-level items, so index
		/// 0 is the first category; an index past the end leaves the selection unchanged. A grid
		/// item must already be selected, since the climb starts from SelectedGridItem.
		/// </summary>
		public void ExpandItem(int index)
		{
			GridItem root = SelectedGridItem;
			while (root.Parent != null)
				root = root.Parent;
			int i = 0;
			foreach (GridItem item in root.GridItems)  
			{
				if (i == index)
				{
					SelectedGridItem = item;
					SelectedGridItem.Expanded = true;
					break;
				}
				i++;
			}
		}

		public void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			Translate();
		}

		//-------------------------------------------------------
		// Translate
		//-------------------------------------------------------
		public void Translate()
		{
			// Unlike the three-argument constructor, this uses the assembly that defines the
			// panel's own type.
			if ((strRes != "")&&(strKey != ""))
				Text = Setting.GetText(GetType().Assembly, strRes, strKey);

			if (SelectedObject is Setting)
				((Setting)SelectedObject).Translate();
		}

		//-------------------------------------------------------
		// RefreshGrid
		//-------------------------------------------------------
		public void RefreshGrid()
		{
			LVThreadSafe.Refresh(this);
		}

		#region Propertys
		//---------------
		// Property Splitter
		//---------------
		public int Splitter
		{
			get
			{
				return GetSplitterPos();
			}
			set
			{
				SetSplitterTo(value);
			}
		}
		#endregion Propertys

		#region Events
		#region Handlers
		//-------------------------------------------------------
		// OnSelectedItemChanged
		//-------------------------------------------------------
		public void OnSelectedItemChanged(object sender, SelectedGridItemChangedEventArgs e)
		{
			string categoryDisplayName = SelectedGridItem.Parent.Label;
			string categoryKey = ((Setting)SelectedObject).GetCategoryKeyFromDisplayName(categoryDisplayName);
		}

		//-------------------------------------------------------
		// OnValueChanged
		//-------------------------------------------------------
		public void OnValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
		}
		#endregion

		#region Windows Form Designer generated code
		//-------------------------------------------------------
		// Form_Closing
		//-------------------------------------------------------
		private void OnClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cancelling the close and hiding keeps the panel instance alive so it can be shown
			// again.
			Hide();
			e.Cancel = true;
		}

		//-------------------------------------------------------
		// Form_MouseWheel
		//-------------------------------------------------------
		private void OnMouseWheel(object sender, MouseEventArgs e)
		{
			int clicks = 0, mousex = 0, mousey = 0;
			bool fineStep = false;

			if (IsDisposed)
				return;

			if (SelectedObject == null)
				return;

			// Only property rows of a Setting are handled; category rows have no
			// PropertyDescriptor and are ignored.
			if ((SelectedGridItem.PropertyDescriptor != null)&&(typeof(Setting).IsInstanceOfType(SelectedObject)))
			{
				SettingModifier sm = ((Setting)(SelectedObject))[SelectedGridItem.PropertyDescriptor.Name];
				// The converter type is matched by interface name, so only properties whose
				// converter implements IStepConverter react to the wheel.
				if (sm.TypeConverter.GetInterface("IStepConverter") != null)
				{
					// One wheel notch is 120 units, so a Delta of 240 gives 2 clicks and -120
					// gives -1, while a partial Delta of 60 truncates to 0.
					clicks = (int)(e.Delta/120f);
					mousex = e.X;
					mousey = e.Y;

					// Read-only settings ignore the wheel and are not redrawn.
					if (!sm.ReadOnly)
					{
						// Equality test: Ctrl alone sets fineStep, while Ctrl with Shift or Alt does
						// not.
						fineStep = ModifierKeys == Keys.Control;
						((IStepConverter)sm.Converter).MouseWheel(clicks, mousex, mousey, fineStep, sm);
						// Redraws so that the value changed by the step converter appears in the
						// grid.
						RefreshGrid();
					}
				}
			}
		}

		/// <summary>
		/// Raised by the setting bound in InitGrid when its values change outside the grid.
		/// </summary>
		private void OnRefreshNotification(object sender, System.EventArgs e)
		{
			RefreshGrid();
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on an explicit Dispose call, while the base class is
			// released in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DualSpectrumSettingsPanel
			//	
			this.Size = new System.Drawing.Size(284, 262);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
		#endregion Windows Form Designer generated code
		#endregion Events

	}
}
