using System;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Radar.Common.RcsIsar
{
	/// <summary>
	/// Summary description for RadarImgWizardSettingsPanel.
	/// </summary>
	public class RadarImgWizardSettingsPanel : DockContent
	{
		private System.ComponentModel.IContainer components;

		#region attributes

		/// <summary>
		/// Resource file name and string key for the title. Both must be non-empty before the title
		/// is looked up.
		/// </summary>
		protected string strRes = "";
		protected string strKey = "";
		private Assembly resAssembly = null;

		/// <summary>
		/// the default properties editing window is a propertyGrid control
		/// </summary>
		private LVPropertyGrid propertyGrid;

		/// <summary>
		/// the current propertyBag 
		/// </summary>
		private PropertyBag selectedBag= new PropertyBag();

		#endregion

		#region constructors

		/// <summary>
		/// constructor initializing the form title location and link with the 
		/// resource translation file
		/// </summary>
		/// <param name="assmbly">the calling assembly</param>
		/// <param name="ressources">ressources file</param>
		/// <param name="key">the string ID identifying the string in the ressource file</param>
		public RadarImgWizardSettingsPanel( Assembly assmbly, string ressources, string key ) : this()
		{
			strRes = ressources;
			strKey = key;
			resAssembly = assmbly;

			// If either string is empty, the lookup is skipped and the title set by the designer
			// is kept.
			if( strRes!="" && strKey !="" )
			{
				Text = Setting.GetText( assmbly, strRes, strKey );
			}

			propertyGrid.SelectedGridItemChanged +=new SelectedGridItemChangedEventHandler( OnSelectedItemChanged );
			propertyGrid.PropertyValueChanged +=new PropertyValueChangedEventHandler(OnValueChanged);
		}

		/// <summary>
		/// default constructor/
		/// </summary>
		public RadarImgWizardSettingsPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// add a mousewheel event for mouse wheel support for each window
			this.MouseWheel +=new MouseEventHandler(OnMouseWheel);
			propertyGrid.MouseWheel +=new MouseEventHandler(OnMouseWheel);
			propertyGrid.PropertyValueChanged +=new PropertyValueChangedEventHandler(OnValueChanged);
			propertyGrid.SelectedGridItemChanged +=new SelectedGridItemChangedEventHandler( OnSelectedItemChanged );
		}
	
		#endregion

		#region presentation functions

		/// <summary>
		/// function initializing the grid 
		/// </summary>
		/// <param name="setting">the settings object to load in the propertygrid</param>
		public void InitGrid(Setting setting)
		{
			// The setting is translated before it is assigned, so the first display already uses
			// translated names. Calling this again adds another refresh handler.
			setting.RefreshNotification += new System.EventHandler(this.OnRefreshNotification);
			setting.Translate();
			propertyGrid.SelectedObject = setting;
			this.RefreshGrid();
		}

		/// <summary>
		/// collapse all items in the PropertyGrid
		/// </summary>
		public void CollapseAllItems()
		{
			propertyGrid.CollapseAllGridItems();
		}
		
		/// <summary>
		/// select and expand the top level item at the given index in the PropertyGrid
		/// </summary>
		public void ExpandItem(int index)
		{
			GridItem gitem;
			gitem = propertyGrid.SelectedGridItem;
			// Walk up to the root so the index counts top-level categories. This requires a
			// selected grid item, otherwise it throws.
			while (gitem.Parent!=null)
				gitem=gitem.Parent;
			int i=0;
			foreach (GridItem g in gitem.GridItems)
			{
				// A negative index or one beyond the last category selects nothing.
				if (i==index)
				{
					propertyGrid.SelectedGridItem = g;
					propertyGrid.SelectedGridItem.Expanded=true;
				}
				i++;
			}
		}
		
		#endregion 

		#region translation

		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			base.OnTranslate (paramSender, paramEvent);
			this.Translate();
		}


		public void Translate()
		{
			if(strRes!="" && strKey !="")
			{
				// The lookup uses the assembly passed to the constructor, or this panel's own
				// assembly when none was given.
				Text = Setting.GetText(resAssembly != null ? resAssembly : this.GetType().Assembly, strRes, strKey );
			}

			if( propertyGrid.SelectedObject is Setting )
			{
				((Setting)propertyGrid.SelectedObject).Translate();
			}
		}
		#endregion

		#region Getter / Setter

		public void RefreshGrid()
		{
			LVThreadSafe.Refresh( this.propertyGrid );
		}


		public int Splitter
		{
			get
			{
				return propertyGrid.GetSplitterPos();
			}

			set
			{
				propertyGrid.SetSplitterTo( value );
			}
		}

		#endregion

		#region propertyGrid event functions

		/// <summary>
		/// event triggere when the user select a specific Item in the PropertyGrid
		/// </summary>
		public void OnSelectedItemChanged( object sender, SelectedGridItemChangedEventArgs e )
		{
			// propertyGrid.SelectedGridItem.Parent.Label contains the Parent Node label
			// but un the DisplayName value and not the key value

			string displayName =propertyGrid.SelectedGridItem.Parent.Label;		// display value

			((Setting)propertyGrid.SelectedObject).GetCategoryKeyFromDisplayName( displayName );

		}

		/// <summary>
		/// event triggere when the user modify the value of a property in the PropertyGrid
		/// </summary>
		public void OnValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
		}

		#endregion

		#region internal events

		/// <summary>
		/// this event is trigerred when the form is closing
		/// </summary>
		private void OnClosing(object sender, FormClosingEventArgs e) 
		{
			// Hiding and cancelling the close keeps this instance, so it can be shown again with
			// its state intact.
			this.Hide();
			// cancel the closing event since the user should not be able to exit the window
			e.Cancel=true;
		}

		/// <summary>
		/// event fired when the mousewheel is used by the user
		/// </summary>
		private void OnMouseWheel(object sender, MouseEventArgs e)
		{
			int step = 0;
			int x = 0;
			int y = 0;
			bool bKeyState=false;

			if (!this.IsDisposed)
			{
				// check if the property grid contains any object and return if it doesn't
				if(propertyGrid.SelectedObject==null)
					return;

				// see if we have a GridItem selected that has a non-null
				// PropertyDescriptor. If we do, we have a property and can
				// try to find the proper SettingModifier
				if( (propertyGrid.SelectedGridItem.PropertyDescriptor!=null) && (propertyGrid.SelectedObject is Setting ) )
				{
					SettingModifier set = ((Setting)propertyGrid.SelectedObject)[propertyGrid.SelectedGridItem.PropertyDescriptor.Name];
				
					// well, we have one, so see if it's got a TypeConverter that
					// supports the IStepConverter interface
					if (set.TypeConverter.GetInterface("IStepConverter") != null)
					{
						// Each wheel notch is 120 units, giving one step per notch. For example, a
						// Delta of 360 gives 3. Deltas smaller than 120 truncate to 0 and produce
						// a zero step.
						step = e.Delta/120;
						x = e.X;
						y = e.Y;

						// read only value can never be modified 
						if( ! set.ReadOnly )
						{
							// This is true only when Control is the sole modifier; any extra
							// modifier makes it false.
							bKeyState = ((ModifierKeys==System.Windows.Forms.Keys.Control ));
							((IStepConverter)set.Converter).MouseWheel(step, x, y,  bKeyState, set);			
						
							// Tell the PropertyGrid to update itself
							this.RefreshGrid();
						}
					}
				}
			}
		}

		/// <summary>
		/// this event is fired when the setting object has been updated
		/// </summary>
		private void OnRefreshNotification(object sender, System.EventArgs e)
		{
			// Redraws the grid so that values changed directly on the setting object are shown.
			this.RefreshGrid();
		}
		#endregion

		#region form generic functions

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

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.propertyGrid = new RaltaLia.Windows.Forms.LVPropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.propertyGrid.Location = new System.Drawing.Point(1, 1);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(317, 297);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.HelpVisible = false;
            // 
            // RcsWizardSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 299);
            this.Controls.Add(this.propertyGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RcsWizardSettingsPanel";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            this.ResumeLayout(false);

		}
        #endregion
    }
}
