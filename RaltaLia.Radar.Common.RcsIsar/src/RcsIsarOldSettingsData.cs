/*
 * Holds the settings block of the old module file layout, one field per property, with setters
 * that store any value unchecked. Range and membership rules live in the separate Is...Valid
 * methods, each comparing one stored value with the constants declared here; the form's reader
 * fills every property in file order and then IsRcsIsarFileFormatValid calls the checks. Size-like
 * values are kept as raw byte arrays whose file widths are the ..._LENGTH constants, so their text
 * is not parsed here.
 */
using System;

#pragma warning disable CS1591	// Avoid warnings about missing XML comments.

namespace RaltaLia.Radar.Common.RcsIsar
{
	//! Represents the last module file produced by the RcsIsarModule program.
	//!
	public class RcsIsarOldSettingsData
	{
		/// <summary>
		/// Byte counts of the fixed-width text fields as read from the file. Changing one shifts
		/// every field read after it.
		/// </summary>
		public const int REF_HEIGHT_LENGTH		= 20;
		public const int REF_WIDTH_LENGTH		= 20;
		public const int REF_DIAMETER_LENGTH	= 10;
		public const int TARGET_ANGLE_LENGTH	= 20;
		public const int TARGET_LENGTH			= 20;

		/// <summary>
		/// RCS_MODE and ISAR_MODE are the values of Type, LINEAR to NONE those of Mode, and PLATE
		/// and SPHERE those of RefType. The numbers overlap (RCS_MODE, LINEAR and PLATE are all 0),
		/// so a constant only means something against its own field.
		/// </summary>
		public const int RCS_MODE		= 0;
		public const int ISAR_MODE		= 1;
		public const int LINEAR			= 0;
		public const int POLAR          = 1;
		public const int SCOPE          = 2;
		public const int PHASE          = 3;
		public const int ISAR           = 4;
		public const int NONE           = 5;
		public const int PLATE          = 0;
		public const int SPHERE         = 1; 
		/// <summary>
		/// Average must be one of these powers of two. For example, 3 or 64 fails IsAverageValid.
		/// </summary>
		public const int AVERAGE_1      = 1;
		public const int AVERAGE_2      = 2;
		public const int AVERAGE_4      = 4;
		public const int AVERAGE_8      = 8;
		public const int AVERAGE_16		= 16;
		public const int AVERAGE_32		= 32;
		/// <summary>
		/// These inclusive bounds are read only by IsDbStepSelValid and IsOriginValid.
		/// </summary>
		public const int DB_STEP_SEL_MIN_VALUE	= 0;
		public const int DB_STEP_SEL_MAX_VALUE = 4;
		public const int ORIGIN_MIN_VALUE	= 0;
		public const int ORIGIN_MAX_VALUE	= 143;
		/// <summary>
		/// Values of WindowType.
		/// </summary>
		public const int NO_WINDOW      = 0;
		public const int HANNING_WINDOW = 1;
		public const int HAMMING_WINDOW = 2;

		#region Constructor

		//! Constructor
		//!
		public RcsIsarOldSettingsData()
		{
			// A fresh instance holds zero-filled arrays of the file widths. The setters accept
			// arrays of any length.
			refHeight		= new byte[REF_HEIGHT_LENGTH];
			refWidth		= new byte[REF_WIDTH_LENGTH];
			refDiameter		= new byte[REF_DIAMETER_LENGTH];
			targetAngle		= new byte[TARGET_ANGLE_LENGTH];
			targetLength	= new byte[TARGET_LENGTH];
		}

		#endregion

		#region Properties

		/// <summary>
		/// The setter takes any int; IsTypeValid is the only place Type is judged.
		/// </summary>
		public int Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public bool IsTypeValid()
		{
			// Accepts only 0 (RCS_MODE) or 1 (ISAR_MODE).
			return ((type == RcsIsarOldSettingsData.RCS_MODE) || (type == RcsIsarOldSettingsData.ISAR_MODE));
		}

		public bool RefFlag
		{
			get
			{
				return refFlag;
			}
			set
			{
				refFlag = value;
			}
		}

		public int RefType
		{
			get
			{
				return refType;
			}
			set
			{
				refType = value;
			}
		}

		/// <summary>
		/// RefFlag is not consulted, so a RefType of 2 fails even when the reference is switched
		/// off.
		/// </summary>
		public bool IsRefTypeValid()
		{
			return ((refType == RcsIsarOldSettingsData.PLATE) || (refType == RcsIsarOldSettingsData.SPHERE));
		}

		/// <summary>
		/// The getter hands out the stored array itself, so writing into it changes this instance;
		/// the setter keeps whatever reference it is given, including null.
		/// </summary>
		public byte [] RefHeight
		{
			get
			{
				return refHeight;
			}
			set
			{
				refHeight = value;
			}
		}

		public byte [] RefWidth
		{
			get
			{
				return refWidth;
			}
			set
			{
				refWidth = value;
			}
		}

		public byte [] RefDiameter
		{
			get
			{
				return refDiameter;
			}
			set
			{
				refDiameter = value;
			}
		}

		public double RefAmpl
		{
			get
			{
				return refAmpl;
			}
			set
			{
				refAmpl = value;
			}
		}

		public int Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
			}
		}

		public bool IsModeValid()
		{
			// Only LINEAR, POLAR and PHASE pass. SCOPE, ISAR and NONE are defined but rejected.
			return ((mode == RcsIsarOldSettingsData.LINEAR) || (mode == RcsIsarOldSettingsData.PHASE) || (mode == RcsIsarOldSettingsData.POLAR));
		}

		public int Average
		{
			get
			{
				return average;
			}
			set
			{
				average = value;
			}
		}

		public bool IsAverageValid()
		{
			return ((average == RcsIsarOldSettingsData.AVERAGE_1) || (average == RcsIsarOldSettingsData.AVERAGE_2) || (average == RcsIsarOldSettingsData.AVERAGE_4) || (average == RcsIsarOldSettingsData.AVERAGE_8) || (average == RcsIsarOldSettingsData.AVERAGE_16) || (average == RcsIsarOldSettingsData.AVERAGE_32));
		}

		public byte [] TargetLength
		{
			get
			{
				return targetLength;
			}
			set
			{
				targetLength = value;
			}
		}

		public byte [] TargetAngle
		{
			get
			{
				return targetAngle;
			}
			set
			{
				targetAngle = value;
			}
		}

		public int DbStepSel
		{
			get
			{
				return dbStepSel;
			}
			set
			{
				dbStepSel = value;
			}
		}

		public bool IsDbStepSelValid()
		{
			// Both bounds are inclusive: 0 to 4 is valid.
			return ((dbStepSel >= RcsIsarOldSettingsData.DB_STEP_SEL_MIN_VALUE) && (dbStepSel <= RcsIsarOldSettingsData.DB_STEP_SEL_MAX_VALUE));
		}

		/// <summary>
		/// The setter accepts any int, but the form's reader casts the file value to short first,
		/// so values loaded from a file lie between -32768 and 32767.
		/// </summary>
		public int RefLevel
		{
			get
			{
				return refLevel;
			}
			set
			{
				refLevel = value;
			}
		}

		public int Origin
		{
			get
			{
				return origin;
			}
			set
			{
				origin = value;
			}
		}

		public bool IsOriginValid()
		{
			// Both bounds are inclusive: 0 to 143 is valid.
			return ((origin >= RcsIsarOldSettingsData.ORIGIN_MIN_VALUE) && (origin <= RcsIsarOldSettingsData.ORIGIN_MAX_VALUE));
		}

		public int WindowType
		{
			get
			{
				return windowType;
			}
			set
			{
				windowType = value;
			}
		}

		public bool IsWindowTypeValid()
		{
			// Only 0, 1 or 2 is accepted.
			return ((windowType == RcsIsarOldSettingsData.NO_WINDOW) || (windowType == RcsIsarOldSettingsData.HANNING_WINDOW) || (windowType == RcsIsarOldSettingsData.HAMMING_WINDOW));
		}

		/// <summary>
		/// The form's reader reads the notes text only when this is true; otherwise NotesLen is
		/// stored but not used.
		/// </summary>
		public bool NotesFlag
		{
			get
			{
				return notesFlag;
			}
			set
			{
				notesFlag = value;
			}
		}

		/// <summary>
		/// Unsigned, so a count read from the file can never be negative, though it can be very
		/// large.
		/// </summary>
		public uint NotesLen
		{
			get
			{
				return notesLen;
			}
			set
			{
				notesLen = value;
			}
		}

		#endregion

		#region Fields

		/// <summary>
		/// Fields start at zero, false, or the zero-filled arrays from the constructor. A fresh
		/// instance therefore fails IsAverageValid, since 0 is not a listed average, while Type,
		/// RefType, Mode, DbStepSel, Origin and WindowType at 0 all pass their checks.
		/// </summary>
		private int type;

		private bool refFlag;

		private int refType;

		private byte [] refHeight;

		private byte [] refWidth;

		private byte [] refDiameter;

		private double refAmpl;

		private int mode;

		private int average;

		private byte [] targetLength;

		private byte [] targetAngle;

		private int dbStepSel;

		private int refLevel;

		private int origin;

		private int windowType;

		private bool notesFlag;

		private uint notesLen;
		#endregion
	}
}
