using System;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Binary;

#pragma warning disable CS1591	// Avoid warnings about missing XML comments.

namespace RaltaLia.Radar.Common.RcsIsar
{
	//! Represents the last file type produced by the RcsIsarModule program.
	//!
	public class RcsIsarDataFile
	{
		public const int DATA_LENGTH = 1024;

		#region Constructor

		//! Constructor
		//!
		public RcsIsarDataFile()
		{
			OldSettingsData = new RcsIsarOldSettingsData();
			Notes = "";
		}

		#endregion

		#region Properties

		//! Data file type
		//!
		public enum FileType
		{
			OldFile,
			NewFile
		};

		public RcsIsarOldSettingsData OldSettingsData
		{
			get;
			set;
		}

		public string Notes
		{
			get;
			set;
		}

		#endregion

		#region Methods

		//! Returns the specified bytes as a float.
		//!
		protected float ToFloat(Byte[] bytes)
		{
			// Any failure, including null or empty input or text that does not parse, yields 0
			// instead of throwing. Each byte becomes one char, so only single-byte text can parse.
			float result = 0;

			try
			{
				string strData = string.Empty;

				// Transform each byte into a char and stop if a 0 is met (end of string).
				//
				foreach (Byte theByte in bytes)
				{
					strData += ((Char)theByte).ToString();

					if (theByte == 0)
					{
						break;
					}
				}

				result = Convert.ToSingle(strData, CultureInfo.InvariantCulture);
			}
			catch
			{
				result = 0;
			}

			return result;
		}
		#endregion
	}
}
