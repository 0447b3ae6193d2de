/*
 * Builds the radar display's settings catalogue. The constructor adds one setting object to the
 * inherited mSettings collection for each of the 34 Setting members. Each setting gets a default
 * value, its integer id, three key strings, a value type, the categories it belongs to and
 * optional validators. Callers reach a setting through the enum indexer or the int constants in
 * the IDS region, and both resolve to the same ids. Change notices from the base class come in
 * through OnSettingsChanged and are passed on to SettingsChanged, which is empty here and
 * overridden by the analog subclass.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;


namespace RaltaLia.SyriLio.LVRadarDisplay
{
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.Util;
using RaltaLia.Localization;
using RaltaLia.SyriLio;

	/// <summary>
	/// Catalogue of radar display settings; the nested enums supply the ids and the combo-box
	/// choices, and their Description attributes hold key strings rather than display text.
	/// </summary>
	public class LVRadarDisplaySettings : LVCommonSettings
	{
	/// <summary>
	/// One order dependency exists: Range must be added before VrmPosition, because the VrmPosition
	/// validator fetches the Range setting from mSettings while this constructor runs.
	/// </summary>
	public LVRadarDisplaySettings()
	{
		// Azimuth speed is a ShowHide combo that defaults to Show and is listed only under the
		// Analog_Ppi category.
		this.mSettings.Add(new LVComboBoxSetting(LVRadarDisplaySettings.ShowHide.Show, (int)Setting.Azimuth_Speed, "LKEY_146", "LKEY_27", "LKEY_147", typeof(LVRadarDisplaySettings.ShowHide), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi") }, null, null));

		// Display mode is listed only under the digital categories, so the analog PPI categories
		// carry no mode choice.
		this.mSettings.Add(new LVComboBoxSetting(LVRadarDisplaySettings.Mode.PPI, (int)Setting.Mode, "LKEY_44", "LKEY_91", "LKEY_45", typeof(LVRadarDisplaySettings.Mode), new LVSettingCategory[] { new LVSettingCategory("Digital_Ppi"), new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, null));

		// Range's default is the float 1.8, and each element pairs a Range member with a float.
		// Value therefore holds 1.8, 3.6 or 7.2, while the member (0, 1 or 2) is the key. The
		// analog subclass compares Value with 1.8f and 3.6f and sends the key's integer to the
		// controller.
		LVSetting addedSetting = new LVComboBoxSetting((float)1.8, (int)Setting.Range, "LKEY_46", "LKEY_91", "LKEY_47", typeof(LVRadarDisplaySettings.Range), new LVSettingElement[] { new LVSettingElement(LVRadarDisplaySettings.Range._1_8, (float)1.8), new LVSettingElement(LVRadarDisplaySettings.Range._3_6, (float)3.6), new LVSettingElement(LVRadarDisplaySettings.Range._7_2, (float)7.2) }, new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi"), new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, null);
		this.mSettings.Add(addedSetting);

		this.mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.UseGeography, "LKEY_120", "LKEY_48", "LKEY_49", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi"), new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, null));

		// The geography file name is a plain string edited through LVImageNameEditor, and it must
		// pass both a type check and a file check.
		this.mSettings.Add(new LVSetting("Airport.bmp", (int)Setting.GeographyFileName, "LKEY_50", "LKEY_48", "LKEY_51", typeof(System.String), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi"), new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, typeof(LVImageNameEditor), null, new IValidater[] { new LVTypeValidater(typeof(System.String)), new LVFileValidater() }));
		
		// Passing null for categories leaves this setting without any of the display categories
		// used elsewhere.
		this.mSettings.Add(new LVSetting(YesNoEnum.No, (int)Setting.ForceSoftwareRender, "LKEY_52", "LKEY_91", "LKEY_53", typeof(YesNoEnum), null, null, new IValidater[] { new LVTypeValidater(typeof(YesNoEnum)) }));

		// Echo colour applies to the PPI categories, while the map colour on the next setting
		// applies only to Digital_Mtd. Both default to LawnGreen.
		this.mSettings.Add(new LVSetting(Color.LawnGreen, (int)Setting.DisplayColor, "LKEY_54", "LKEY_27", "LKEY_55", typeof(System.Drawing.Color), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }));

		this.mSettings.Add(new LVSetting(Color.LawnGreen, (int)Setting.MapDisplayColor, "LKEY_56", "LKEY_27", "LKEY_57", typeof(System.Drawing.Color), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }));

		// Range rings default to 1 and are bounded by a domain validator from 1 to 9.
		this.mSettings.Add(new LVSetting(1, (int)Setting.RangeRings, "LKEY_58", "LKEY_27", "LKEY_59", typeof(System.Int32), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi"), new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Int32)), new LVDomainValidater(1, 9) }));

		// Background alpha defaults to 40 within a 0 to 100 domain.
		this.mSettings.Add(new LVSetting(40, (int)Setting.BackgroundAlpha, "LKEY_60", "LKEY_48", "LKEY_61", typeof(System.Int32), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi"), new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Int32)), new LVDomainValidater(0, 100) }));

		this.mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.Freeze, "LKEY_62", "LKEY_27", "LKEY_63", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi"), new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, null));

		this.mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.History, "LKEY_64", "LKEY_27", "LKEY_65", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi"), new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, null));

		this.mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.Primitives, "LKEY_66", "LKEY_27", "LKEY_67", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd") }, null, null));

		// PPI and MTD thresholds share the 0 to 1.5 domain. The analog subclass turns the PPI
		// value into a controller word, for example 0.12 becomes 10 after scaling and truncation,
		// then 2560 after the factor of 256.
		this.mSettings.Add(new LVSetting((float)0.12, (int)Setting.PpiThreshold, "LKEY_68", "LKEY_27", "LKEY_69", typeof(System.Single), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Single)), new LVDomainValidater((float)0, (float)1.5) }));
		this.mSettings.Add(new LVSetting((float)0, (int)Setting.MtdThreshold, "LKEY_98", "LKEY_27", "LKEY_70", typeof(System.Single), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Single)), new LVDomainValidater((float)0, (float)1.5) }));

		// The map-request validator is built with its own setting id.
		this.mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.MapRequest, "LKEY_71", "LKEY_27", "LKEY_72", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd") }, null, new IValidater[] { new LVMapTypeDetectionModeValidater((int)Setting.MapRequest) }));
		// Table for the MapType validator: it keys ClutterMapManThreshold to a list holding only
		// CFAR, and it is passed along with the value ClutterMap.
		ListDictionary hashtable2 = new ListDictionary();
		ArrayList list2 = new ArrayList();
		list2.Add(LVRadarDisplaySettings.DetectionMode.CFAR);
		hashtable2.Add(LVRadarDisplaySettings.Setting.ClutterMapManThreshold, list2);
		this.mSettings.Add(new LVComboBoxSetting(LVRadarDisplaySettings.MapType.FftMap0, (int)Setting.MapType, "LKEY_73", "LKEY_27", "LKEY_74", typeof(LVRadarDisplaySettings.MapType), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd") }, null, new IValidater[] { new LVMapTypeDetectionModeValidater((int)Setting.MapType), new LVSettingValidater(LVRadarDisplaySettings.MapType.ClutterMap, this.mSettings, hashtable2) }));

		// Intensities are integers from 0 to 100 with a default of 50. PPI and MTD are kept as
		// separate settings with separate categories.
		this.mSettings.Add(new LVSetting(50, (int)Setting.PpiIntensity, "LKEY_75", "LKEY_27", "LKEY_76", typeof(System.Int32), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Int32)), new LVDomainValidater(0, 100) }));
		this.mSettings.Add(new LVSetting(50, (int)Setting.MtdIntensity, "LKEY_99", "LKEY_27", "LKEY_76", typeof(System.Int32), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Int32)), new LVDomainValidater(0, 100) }));

		this.mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.Surveillance, "LKEY_20", "LKEY_27", "LKEY_77", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, null));

		this.mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.AlarmCounter, "LKEY_78", "LKEY_27", "LKEY_79", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, null));
       
		// Mirror table for the detection-mode validator: it keys MapType to every MapType member
		// except ClutterMap, and it is passed along with FixedThreshold. The map-type and
		// detection-mode validators thus refer to each other's ids.
		ListDictionary hashtable1 = new ListDictionary();
		ArrayList list1 = new ArrayList();
		list1.Add(LVRadarDisplaySettings.MapType.FftMap0);
		list1.Add(LVRadarDisplaySettings.MapType.FftMap1);
		list1.Add(LVRadarDisplaySettings.MapType.FftMap2);
		list1.Add(LVRadarDisplaySettings.MapType.FftMap3);
		list1.Add(LVRadarDisplaySettings.MapType.FftMap4);
		list1.Add(LVRadarDisplaySettings.MapType.FftMap5);
		list1.Add(LVRadarDisplaySettings.MapType.FftMap6);
		list1.Add(LVRadarDisplaySettings.MapType.FftMap7);
		list1.Add(LVRadarDisplaySettings.MapType.CellMap);
		hashtable1.Add(LVRadarDisplaySettings.Setting.MapType, list1);
		this.mSettings.Add(new LVComboBoxSetting(LVRadarDisplaySettings.DetectionMode.CFAR, (int)Setting.ClutterMapManThreshold, "LKEY_80", "LKEY_91", "LKEY_81", typeof(LVRadarDisplaySettings.DetectionMode), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, new IValidater[] { new LVMapTypeDetectionModeValidater((int)Setting.ClutterMapManThreshold), new LVSettingValidater(LVRadarDisplaySettings.DetectionMode.FixedThreshold, this.mSettings, hashtable1) }));

		this.mSettings.Add(new LVComboBoxSetting(LVRadarDisplaySettings.DetectionMode.CFAR, (int)Setting.FftMapManThreshold, "LKEY_82", "LKEY_91", "LKEY_83", typeof(LVRadarDisplaySettings.DetectionMode), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, null));
		// Both map thresholds start at 1.5, the top of their 0 to 1.5 domain.
		this.mSettings.Add(new LVSetting((float)1.5, (int)Setting.ClutterMapThreshold, "LKEY_84", "LKEY_91", "LKEY_85", typeof(System.Single), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Single)), new LVDomainValidater((float)0, (float)1.5) }));
		this.mSettings.Add(new LVSetting((float)1.5, (int)Setting.FftMapThreshold, "LKEY_86", "LKEY_91", "LKEY_140", typeof(System.Single), new LVSettingCategory[] { new LVSettingCategory("Digital_Mtd"), new LVSettingCategory("Digital_Surveillance") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Single)), new LVDomainValidater((float)0, (float)1.5) }));

		// PPI display mode defaults to VariableIntensity. The analog subclass sends any mode above
		// 1 as 1.
		this.mSettings.Add(new LVComboBoxSetting(LVRadarDisplaySettings.PpiMode.VariableIntensity, (int)Setting.PpiDisplayMode, "LKEY_87", "LKEY_27", "LKEY_88", typeof(LVRadarDisplaySettings.PpiMode), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi"), new LVSettingCategory("Digital_Ppi") }, null, null));

		// The refresh interval uses the shorter constructor, with no key strings or categories.
		// Its default is 85, bounded from 25 to 500.
		this.mSettings.Add(new LVSetting(85, (int)Setting.RefreshTimer, typeof(System.Int32), new IValidater[] { new LVTypeValidater(typeof(System.Int32)), new LVDomainValidater(25, 500) }));

		// The VRM position validator gets the Range setting object itself, so the VRM bound
		// depends on the current range.
		this.mSettings.Add(new LVSetting(0, (int)Setting.VrmPosition, "LKEY_92", "LKEY_27", "LKEY_93", typeof(System.Int32), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Int32)), new LVDomainValidaterVrm(0, this.mSettings[(int)LVRadarDisplaySettings.Setting.Range]) }));

		this.mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.Vrm, "LKEY_96", "LKEY_27", "LKEY_97", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }, null, null));
		// EBL position is an integer bounded from 0 to 360.
		this.mSettings.Add(new LVSetting(0, (int)Setting.EblPosition, "LKEY_89", "LKEY_27", "LKEY_90", typeof(System.Int32), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Int32)), new LVDomainValidater(0, 360) }));

		this.mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.Ebl, "LKEY_94", "LKEY_27", "LKEY_95", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }, null, null));

		// The version setting is filled from the product version recorded in the file of the
		// running assembly.
		FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
		this.mSettings.Add(new LVSetting(fileVersionInfo.ProductVersion, (int)Setting.Version, typeof(System.Single)));
		
		// FromYear and ToYear are fixed integers with no validators or categories.
		this.mSettings.Add(new LVSetting(2006, (int)Setting.FromYear, typeof(System.Int32)));
		this.mSettings.Add(new LVSetting(2015, (int)Setting.ToYear, typeof(System.Int32)));
	}

	/// <summary>
	/// Permet d'avoir un acces rapide a un LVSetting en utilisant la syntaxe tableau
	/// </summary>			
	public LVSetting this[LVRadarDisplaySettings.Setting index]
	{
		get 
		{
			// Casts the enum to the int id that each setting was built with and defers to the base
			// int indexer.
			return base[(int)index];
		}
	}

#region IDS
	// Ids of the settings above under the names the display's layers and panels use.
	public const int TIME_BETWEEN_FRAME = (int)Setting.RefreshTimer, DISPLAY_RADIUS = (int)Setting.Range, RANGE_ENUM = (int)Setting.Range, KEY_VECTOR_COUNT = (int)Setting.Range;
	/// <summary>
	/// As const fields, these values are compiled into every caller. Renumbering Setting therefore
	/// requires rebuilding all code that uses them.
	/// </summary>
	public const int DEGRE_VARIATION_DRAG_DROP = (int)Setting.Ebl, CUR_DEGRE_TO_DISPLAY = (int)Setting.EblPosition, RAY_VARIATION_DRAG_DROP = (int)Setting.Vrm;
	public const int DISPLAY_MODE = (int)Setting.Mode, MODE_ENUM = (int)Setting.Mode, ANALOGSURVILLANCE_ENUM = (int)Setting.Surveillance;
	public const int BACKGROUND_ENUM = (int)Setting.UseGeography, BACKGROUNDCOLOR_ENUM = (int)Setting.GeographyFileName;
	public const int KEY_DISPLAY_COLOR = (int)Setting.DisplayColor, KEY_MAP_COLOR = (int)Setting.MapDisplayColor, KEY_HISTORY = (int)Setting.History, KEY_FREEZE = (int)Setting.Freeze;
	public const int KEY_PPI_MODE = (int)Setting.PpiDisplayMode, PPIMODE_ENUM = (int)Setting.PpiDisplayMode;
	public const int KEY_SHOW_MAP = (int)Setting.MapRequest, CLUTTERMAP_ENUM = (int)Setting.MapRequest, MAPTYPE_ENUM = (int)Setting.MapType, DETECTIONMODE_ENUM = (int)Setting.ClutterMapManThreshold;
#endregion

#region EVENTS
	/// <summary>
	/// Empty hook called for every change notice. Subclasses override it and receive the changed
	/// setting as sender.
	/// </summary>
	protected virtual void SettingsChanged(object sender)
	{
	}

	/// <summary>
	/// Forwards only the sender and drops the event arguments.
	/// </summary>
	protected override void OnSettingsChanged(object sender, EventArgs args)
	{
		this.SettingsChanged(sender); 
	}
#endregion

#region ENUMERATE
	/// <summary>
	/// ShowHide, Mode and Range set explicit values from 0. The remaining enums number their
	/// members implicitly in declaration order.
	/// </summary>
	public enum ShowHide
	{
		[Description("LKEY_148")]
		Hide = 0,
		[Description("LKEY_149")]
		Show = 1
	}

	public enum Mode
	{
		[Description("LKEY_100")]
		PPI = 0,
		[Description("LKEY_101")]
		MTD = 1
	}

	/// <summary>
	/// Members stand for ranges 1.8, 3.6 and 7.2 through the elements built in the constructor, not
	/// through their own values.
	/// </summary>
	public enum Range
	{
		[Description("LKEY_102")]
		_1_8 = 0,
		[Description("LKEY_103")]
		_3_6 = 1,
		[Description("LKEY_104")]
		_7_2 = 2,
	}

	/// <summary>
	/// Implicit values 0 to 9. The two validator tables above list these members.
	/// </summary>
	public enum MapType
	{
		[Description("LKEY_105")]
		FftMap0,
		[Description("LKEY_106")]
		FftMap1,
		[Description("LKEY_107")]
		FftMap2,
		[Description("LKEY_108")]
		FftMap3,
		[Description("LKEY_109")]
		FftMap4,
		[Description("LKEY_110")]
		FftMap5,
		[Description("LKEY_111")]
		FftMap6,
		[Description("LKEY_112")]
		FftMap7,
		[Description("LKEY_113")]
		ClutterMap,
		[Description("LKEY_114")]
		CellMap
	}

	/// <summary>
	/// OnOff is 0 and VariableIntensity is 1. VariableColor (2) and ColorCoded (3) reach the analog
	/// controller as 1.
	/// </summary>
	public enum PpiMode
	{
		[Description("LKEY_115")]
		OnOff,
		[Description("LKEY_116")]
		VariableIntensity,
		[Description("LKEY_142")]
		VariableColor,
		[Description("LKEY_143")]
		ColorCoded
	}

	public enum DetectionMode
	{
		[Description("LKEY_117")]
		CFAR,
		[Description("LKEY_118")]
		FixedThreshold
	}

	/// <summary>
	/// Ids are implicit, from 0 to 33. Inserting a member shifts every later id, along with the IDS
	/// constants and any stored setting ids.
	/// </summary>
	public enum Setting
	{
		GeographyFileName,
		BackgroundAlpha,
		UseGeography,
		Surveillance,
		AlarmCounter,
		Primitives,
		Azimuth_Speed,
		EblPosition,
		Ebl,
		VrmPosition,
		Vrm,
		RangeRings,
		History,
		Freeze,
		MapDisplayColor,
		DisplayColor,
		MtdThreshold,
		PpiThreshold,
		MtdIntensity,
		PpiIntensity,
		MapType,
		MapRequest,
		PpiDisplayMode,
		FftMapThreshold,
		FftMapManThreshold,
		ClutterMapThreshold,
		ClutterMapManThreshold,
		Range,
		Mode,
		ForceSoftwareRender,
		RefreshTimer,
		Version,
		FromYear,
		ToYear
	}
	#endregion
    }
}
