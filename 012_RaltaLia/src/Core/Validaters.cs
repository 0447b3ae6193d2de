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
}
