using System;

namespace RaltaLia
{
	/// <summary>Checks a setting value; throws LVValidaterException when it is refused.</summary>
	public interface IValidater
	{
		bool Validate(object value);
	}

	/// <summary>Thrown when a validater refuses a value.</summary>
	public class LVValidaterException : Exception
	{
		public LVValidaterException(string message) : base(message) { }
	}

	/// <summary>Accepts only values whose type is exactly the given type.</summary>
	public class LVTypeValidater : IValidater
	{
		private readonly Type mType;

		public LVTypeValidater(Type type)
		{
			mType = type;
		}

		public bool Validate(object value)
		{
			if (value == null || value.GetType() != mType)
				throw new LVValidaterException("Type de valeur non conforme. Il doit être: " + mType);
			return true;
		}
	}

	/// <summary>Accepts only values between min and max, both included.</summary>
	public class LVDomainValidater : IValidater
	{
		private readonly IComparable mMin;
		private readonly IComparable mMax;

		public LVDomainValidater(IComparable min, IComparable max)
		{
			mMin = min;
			mMax = max;
		}

		public bool Validate(object value)
		{
			if (mMin.CompareTo(value) > 0 || mMax.CompareTo(value) < 0)
				throw new LVValidaterException("Valeur non conforme au domaine. Elle doit être comprise entre: " + mMin + " et " + mMax);
			return true;
		}
	}

	/// <summary>Accepts only a name of an existing file.</summary>
	public class LVFileValidater : IValidater
	{
		public bool Validate(object value)
		{
			if (!System.IO.File.Exists((string)value))
				throw new LVValidaterException("Fichier introuvable: " + value);
			return true;
		}
	}

	/// <summary>
	/// While the value equals the given one, each dependent setting (id key of the dictionary) must hold
	/// one of the values listed for it.
	/// </summary>
	public class LVSettingValidater : IValidater
	{
		private readonly object mValue;
		private readonly LVSettings mSettings;
		private readonly System.Collections.IDictionary mAllowedValues;

		public LVSettingValidater(object value, LVSettings settings, System.Collections.IDictionary allowedValues)
		{
			mValue = value;
			mSettings = settings;
			mAllowedValues = allowedValues;
		}

		public bool Validate(object value)
		{
			if (Equals(value, mValue))
				foreach (System.Collections.DictionaryEntry entry in mAllowedValues)
					if (!((System.Collections.IList)entry.Value).Contains(mSettings[Convert.ToInt32(entry.Key)].Value))
						throw new LVValidaterException("Valeur incompatible avec le paramètre " + entry.Key);
			return true;
		}
	}
}
