/*
 * A serializable holder for an average count, a reference flag, and float dimensions for a plate
 * (height, width) and a sphere (diameter). Each property only reads or writes its private backing
 * field, with no validation or conversion.
 */
namespace RaltaLia.Radar.Common.RcsIsar
{
	//! Represents the last file type produced by the RcsIsarModule program.
	//!
	[System.Serializable]
	public class RcsIsarSettingsData
	{
		#region Constructor

		//! Constructor
		//!
		public RcsIsarSettingsData()
		{
		}

		#endregion

		#region Properties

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

		public float PlateHeight
		{
			get
			{
				return plateHeight;
			}
			set
			{
				plateHeight = value;
			}
		}

		public float PlateWidth
		{
			get
			{
				return plateWidth;
			}
			set
			{
				plateWidth = value;
			}
		}

		public float SphereDiameter
		{
			get
			{
				return sphereDiameter;
			}
			set
			{
				sphereDiameter = value;
			}
		}

		#endregion

		#region Fields

		int average;
		bool refFlag;

		float plateHeight;
		float plateWidth;

		float sphereDiameter;

		#endregion
	}
}
