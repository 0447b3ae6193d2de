using System;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Radar.Common.RcsIsar
{
	/// <summary>
	/// Summary description for RcsIsarSettingsPanel.
	/// </summary>
	public partial class RcsIsarSettingsPanel : DockContent
	{
		#region attributes

		/// <summary>
		/// Resource file name and string key for the window title. Both must be non-empty for the
		/// title to be translated; otherwise Text keeps whatever it already had.
		/// </summary>
		protected string strRes = "";
		protected string strKey = "";

		/// <summary>
		/// the assembly holding the resource file, as given to the constructor
		/// </summary>
		private Assembly resAssembly;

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
		public RcsIsarSettingsPanel( Assembly assmbly, string ressources, string key ) : this()
		{
			strRes = ressources;
			strKey = key;
			resAssembly = assmbly;

			// An empty resource name or key skips the lookup and leaves the designer title in
			// place.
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
		public RcsIsarSettingsPanel()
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
			// The setting is translated before it is handed to the grid, so the first rendering
			// already shows translated names. Each call adds one more refresh handler to the
			// setting.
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
			// Climb to the root item so that index counts the top-level categories. A grid item
			// must already be selected, or this throws.
			while (gitem.Parent!=null)
				gitem=gitem.Parent;
			int i=0;
			foreach (GridItem g in gitem.GridItems)
			{
				// An index that is negative or past the last category matches nothing, and the
				// selection stays as it was.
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
				// The title lookup uses the assembly passed to the constructor, or the assembly that
				// defines this panel's runtime type when none was given.
				Text = Setting.GetText(resAssembly ?? this.GetType().Assembly, strRes, strKey );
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
			// Hiding and then cancelling keeps this instance alive, so the same panel and its grid
			// state can be shown again.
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
				if( (propertyGrid.SelectedGridItem.PropertyDescriptor!=null)
					&& (propertyGrid.SelectedObject is Setting ) )
				{
					SettingModifier set = ((Setting)propertyGrid.SelectedObject)
						[propertyGrid.SelectedGridItem.PropertyDescriptor.Name];
				
					// well, we have one, so see if it's got a TypeConverter that
					// supports the IStepConverter interface
					if (set.TypeConverter.GetInterface("IStepConverter") != null)
					{
						// One wheel notch reports a Delta of 120, so each notch is one step. For
						// example, 240 gives 2 and -120 gives -1. A partial delta below 120
						// truncates to 0.
						step = e.Delta/120;
						x = e.X;
						y = e.Y;

						// read only value can never be modified 
						if( ! set.ReadOnly )
						{
							// Plain equality is true only for Control on its own. Ctrl+Shift or
							// Ctrl+Alt count as no key held.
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
			// Re-reads every property so that changes made on the setting object outside the grid
			// become visible.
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
	}
}
