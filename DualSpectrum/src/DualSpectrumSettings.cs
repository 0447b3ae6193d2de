using System.ComponentModel;
using System.Drawing.Design;

using RaltaLia.Settings;
using RaltaLia.SyriLio.BeldaVia;

namespace DualSpectrum
{
	/// <summary>
	/// 	Settings definition from control panel
	/// </summary>
	public class DualSpectrumSettings : Setting
	{
		/// <summary>
		/// 	Value Category Order for Display
		///		Prevents Reordering by Class Name
		/// </summary>
		private const int ORDER_CATEGORY_DISPLAY = 3;
		/// <summary>
		/// 	Value Category Order for Map1 Trace
		///		Prevents Reordering by Class Name
		/// </summary>
		private const int ORDER_CATEGORY_TRACE1 = 2;
		/// <summary>
		/// 	Value Category Order for Map2 Trace
		///		Prevents Reordering by Class Name
		/// </summary>
		private const int ORDER_CATEGORY_TRACE2 = 1;

		/// <summary>
		/// 	Enumerate Dual Display Graph Type
		/// </summary>
		public enum DualDisplayGraphType
		{
			[RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", "DualDisplayGraphType_Rectangular")]
			Rectangular,
			[RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", "DualDisplayGraphType_Polar")]
			Polar
		}

		/// <summary>
		/// 	Enumerate Cursors
		/// </summary>
		public enum CursorEnum
		{
			[RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", "CursorsOff")]
			Off,
			[RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", "CursorsHorizontal")]
			Horizontal,
			[RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", "CursorsVertical")]
			Vertical,
			[RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", "CursorsBothHorizontalActive")]
			Both_Horizontal_Active,
			[RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", "CursorsBothVerticalActive")]
			Both_Vertical_Active,
		};

		/// <summary>
		/// Not shown in the grid (RefreshMode is not browsable), so it is set from code. Stopped is
		/// explicitly 0, which makes it the default value of the enum type.
		/// </summary>
		public enum RefreshModeEnum
		{
			Stopped = 0,
			Refresh,
			ContinuousRefresh,
		};

		/// <summary>
		/// Keep these initial values equal to the DefaultValue attributes below, or the grid shows
		/// an untouched value as changed from its default.
		/// </summary>
		private DualDisplayGraphType			graphType = DualDisplayGraphType.Rectangular;
		private CursorEnum						cursors = CursorEnum.Off;

		/// <summary>
		/// 	Is Visible Map1 Trace?
		/// </summary>
		private OnOff							trace1 = OnOff.On;
		/// <summary>
		/// 	Is Visible Map2 Trace?
		/// </summary>
		private OnOff							trace2 = OnOff.On;
		/// <summary>
		/// 	Map1 Trace Color
		/// </summary>
		private System.Drawing.Color			colorTrace1 = System.Drawing.Color.LawnGreen;
		/// <summary>
		/// 	Map2 Trace Color
		/// </summary>
		private System.Drawing.Color			colorTrace2 = System.Drawing.Color.Magenta;

		/// <summary>
		/// WriteSetting calls RefreshSpectrum on this object, so it must be non-null before
		/// RefreshMode is written with Refresh or ContinuousRefresh.
		/// </summary>
		private IChirpController					chirpController;
		private RefreshModeEnum					refreshMode = RefreshModeEnum.Stopped;

		/// <summary>
		/// 	Initializes a new instance of the Settings Class
		/// </summary>
		public DualSpectrumSettings(IChirpController chirpController)
		{
			this.chirpController = chirpController;

			// The indexer keys must match the property names exactly, because OnSettingsChanged
			// compares PropertyName against the same strings. A property rename needs both places
			// changed.
			this["GraphType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Trace1"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Trace2"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["ColorTrace1"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["ColorTrace2"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Cursors"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["RefreshMode"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
		}

		/// <summary>
		/// 	Gets and Sets the Graph Display Type
		/// </summary>
		[
			RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", ORDER_CATEGORY_DISPLAY, "SettingCategoryDisplay", "GraphTypeName", "GraphTypeDesc"),
			DefaultValue(DualDisplayGraphType.Rectangular),
			Localizable(true),
			Browsable(true),
			ReadOnly(false),
			TypeConverter(typeof(RaltaLia.Settings.EnumerationConverter))
		]
		public DualDisplayGraphType GraphType
		{
			get { return graphType; }
			set { graphType = value; }
		}

		/// <summary>
		/// 	Gets and Sets the Cursors Display
		/// </summary>
		[
			RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", ORDER_CATEGORY_DISPLAY, "SettingCategoryDisplay", "CursorName", "CursorDesc"),
			DefaultValue(CursorEnum.Off),
			Localizable(true),
			Browsable(true),
			ReadOnly(false),
			TypeConverter(typeof(EnumerationConverter))
		]
		public CursorEnum Cursors
		{
			get { return cursors; }
			set { cursors = value; }
		}

		/// <summary>
		/// 	Gets and Sets Display Value for Map1 Trace
		/// </summary>
		[
			RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", ORDER_CATEGORY_TRACE1, "SettingCategoryTrace1", "VisibleName", "VisibleDesc"),
			DefaultValue(OnOff.On),
			Localizable(true),
			Browsable(true),
			ReadOnly(false),
			TypeConverter(typeof(RaltaLia.Settings.EnumerationConverter))
		]
		public OnOff Trace1
		{
			get { return trace1; }
			set { trace1 = value; }
		}

		/// <summary>
		/// 	Gets and Sets Color for Map1 Trace
		/// </summary>
		[
			RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", ORDER_CATEGORY_TRACE1, "SettingCategoryTrace1", "ColorName", "ColorDesc"),
			Localizable(true),
			Browsable(true),
			ReadOnly(false),
			TypeConverter(typeof(System.Drawing.Color))
		]
		public System.Drawing.Color ColorTrace1
		{
			get { return colorTrace1; }
			set { colorTrace1 = value; }
		}

		/// <summary>
		/// 	Gets and Sets Display Value for Map2 Trace
		/// </summary>
		[
			RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", ORDER_CATEGORY_TRACE2, "SettingCategoryTrace2", "VisibleName", "VisibleDesc"),
			DefaultValue(OnOff.On),
			Localizable(true),
			Browsable(true),
			ReadOnly(false),
			TypeConverter(typeof(RaltaLia.Settings.EnumerationConverter))
		]
		public OnOff Trace2
		{
			get { return trace2; }
			set { trace2 = value; }
		}

		/// <summary>
		/// 	Gets and Sets Color for Map2 Trace
		/// </summary>
		[
			RaltaLia.Settings.Translation("DualSpectrum.Resources.Translation.Strings", ORDER_CATEGORY_TRACE2, "SettingCategoryTrace2", "ColorName", "ColorDesc"),
			Localizable(true),
			Browsable(true),
			ReadOnly(false),
			TypeConverter(typeof(System.Drawing.Color))
		]
		public System.Drawing.Color ColorTrace2
		{
			get { return colorTrace2; }
			set { colorTrace2 = value; }
		}

		[
			Browsable(false)
		]
		public RefreshModeEnum RefreshMode
		{
			get { return refreshMode;  }
			set { this.refreshMode = value; }
		}

		#region Public Methods
		#region Event Handling
		/// <summary>
		/// 	Handle Changes in Any Setting
		/// </summary>
		protected void OnSettingsChanged(object sender, SettingEventArgs args)
		{
			string propertyName = args.Setting.PropertyName;
			switch(propertyName)
			{
				case "GraphType":
					break;
				case "Trace1":
					break;
				case "Trace2":
					break;
				case "ColorTrace1":
					break;
				case "ColorTrace2":
					break;
				case "Cursors":
					break;
				case "RefreshMode":
					break;
			}
		}
		#endregion

		/// <summary>
		/// Only RefreshMode bypasses base.WriteSetting. Writing it starts an acquisition instead,
		/// and every other name goes to the base.
		/// </summary>
		public override void WriteSetting(string name)
		{
			switch( name )
			{
				case "RefreshMode":
					switch( RefreshMode )
					{
						// Refresh and ContinuousRefresh both make exactly one RefreshSpectrum call
						// here. Stopped matches no case, so writing it starts nothing.
						case RefreshModeEnum.Refresh:
						case RefreshModeEnum.ContinuousRefresh:
							chirpController.RefreshSpectrum();
							break;
					}
					break;
				default:
					base.WriteSetting(name);
					break;
			}

		}

		#endregion

		/// <summary>
		/// Active means the cursor pair responds; Visible means it is drawn. Off shows none.
		/// Horizontal shows and activates horizontal only. Both_Horizontal_Active shows both with
		/// only horizontal active, and Both_Vertical_Active is the mirror case.
		/// </summary>
		public bool IsHorizontalActive()
		{
			return Cursors == CursorEnum.Horizontal || Cursors == CursorEnum.Both_Horizontal_Active;
		}
		public bool IsHorizontalVisible()
		{
			// Written as exclusions, so any added CursorEnum value other than Off and Vertical
			// makes horizontal cursors visible.
			return Cursors != CursorEnum.Off && Cursors != CursorEnum.Vertical;
		}
		public bool IsVerticalActive()
		{
			return Cursors == CursorEnum.Vertical || Cursors == CursorEnum.Both_Vertical_Active;
		}
		public bool IsVerticalVisible()
		{
			// Any added CursorEnum value other than Off and Horizontal makes vertical cursors
			// visible.
			return Cursors != CursorEnum.Off && Cursors != CursorEnum.Horizontal;
		}
	} // DualSpectrumSettings

}
