using System;

namespace RaltaLia.Settings
{
	/// <summary>
	/// Translation keys in the table ResourceBaseName: on an enum field its text (Key); on a
	/// property its category (shown before those of lower order), name and description.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class TranslationAttribute : Attribute
	{
		public TranslationAttribute(string resourceBaseName, string key)
		{
			ResourceBaseName = resourceBaseName;
			Key = key;
		}

		public TranslationAttribute(string resourceBaseName, int categoryOrder, string categoryKey, string nameKey, string descriptionKey)
		{
			ResourceBaseName = resourceBaseName;
			CategoryOrder = categoryOrder;
			CategoryKey = categoryKey;
			NameKey = nameKey;
			DescriptionKey = descriptionKey;
		}

		public string ResourceBaseName { get; }
		public string Key { get; }
		public int CategoryOrder { get; }
		public string CategoryKey { get; }
		public string NameKey { get; }
		public string DescriptionKey { get; }
	}

	/// <summary>Range (inclusive) and display format of a numeric property.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ValidationAttribute : Attribute
	{
		/// <param name="flag">Always false in the code; its use is not known.</param>
		public ValidationAttribute(Type type, double min, double max, string format, bool flag = false)
		{
			Type = type;
			Min = min;
			Max = max;
			Format = format;
		}

		public Type Type { get; }
		public double Min { get; }
		public double Max { get; }
		public string Format { get; }
	}

	/// <summary>Mouse wheel step of a numeric property; the fine step applies while Ctrl is held.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class StepAttribute : Attribute
	{
		public StepAttribute(double normalStep, double fineStep)
		{
			NormalStep = normalStep;
			FineStep = fineStep;
		}

		public double NormalStep { get; }
		public double FineStep { get; }
	}

	public enum OnOff { Off, On }
}
