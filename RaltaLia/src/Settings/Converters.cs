/*
 * Type converters that let a PropertyGrid show and edit settings: enums appear as translated texts
 * looked up through Setting.GetText, and numbers are parsed, formatted and range-checked by the
 * property's [Validation]. The converters read these attributes from the ITypeDescriptorContext's
 * PropertyDescriptor or, for the mouse wheel, from the SettingModifier passed in. Stepped values
 * are written back through SettingModifier.Value.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace RaltaLia.Settings
{
	/// <summary>A converter whose value the mouse wheel steps.</summary>
	public interface IStepConverter
	{
		void MouseWheel(int clicks, int x, int y, bool fineStep, SettingModifier sm);
	}

	/// <summary>
	/// Shows an enum value as the text of its [Translation], or its name without one; offers the
	/// modifier's AllowedEnumValues when set.
	/// </summary>
	public class EnumerationConverter : EnumConverter
	{
		public EnumerationConverter(Type type) : base(type) { }

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && EnumType.IsInstanceOfType(value))
				return GetText(value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Compares the text with the translated text of each value, in the order
			// Enum.GetValues returns them, so two values sharing a text resolve to the first; a
			// text matching none goes to the base converter, which parses enum names.
			if (value is string)
				foreach (object enumValue in Enum.GetValues(EnumType))
					if (GetText(enumValue) == (string)value) return enumValue;
			return base.ConvertFrom(context, culture, value);
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Only a SettingModifier context can narrow the choice; any other descriptor, or a
			// null list, offers every enum value.
			if (context != null && context.PropertyDescriptor is SettingModifier sm && sm.AllowedEnumValues != null)
				return new StandardValuesCollection(sm.AllowedEnumValues);
			return base.GetStandardValues(context);
		}

		private string GetText(object value)
		{
			FieldInfo field = EnumType.GetField(value.ToString());
			TranslationAttribute translation = field == null ? null : (TranslationAttribute)Attribute.GetCustomAttribute(field, typeof(TranslationAttribute));
			// Falls back to the value's name when the field has no [Translation] or the table or
			// key is missing; a combined flags value has no field of its own name, so it also
			// shows as its name.
			return (translation == null ? null : Setting.GetText(EnumType.Assembly, translation.ResourceBaseName, translation.Key)) ?? value.ToString();
		}
	}

	/// <summary>
	/// Numeric text to value and back, formatted and bounded by the property's [Validation] (a value
	/// out of range is refused); the mouse wheel steps it by [Step] within the range.
	/// </summary>
	public abstract class NumericTypeConverter : TypeConverter, IStepConverter
	{
		protected abstract object FromDouble(double value);

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (!(value is string)) return base.ConvertFrom(context, culture, value);
			// The range is checked on the parsed double before FromDouble converts it, so for an
			// int property limited to 0–100 the text 100.4 is refused even though it would round
			// to 100.
			double number = double.Parse((string)value, culture);
			ValidationAttribute validation = GetValidation(context);
			if (validation != null && (number < validation.Min || number > validation.Max))
				throw new ArgumentOutOfRangeException("value", number, validation.Min + " - " + validation.Max);
			return FromDouble(number);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is IFormattable)
				return ((IFormattable)value).ToString(GetValidation(context)?.Format, culture);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public void MouseWheel(int clicks, int x, int y, bool fineStep, SettingModifier sm)
		{
			StepAttribute step = (StepAttribute)sm.Attributes[typeof(StepAttribute)];
			ValidationAttribute validation = (ValidationAttribute)sm.Attributes[typeof(ValidationAttribute)];
			// Negative clicks step down. Example: value 18, 3 clicks and normal step 5 give 33,
			// which is clamped to a maximum of 20 and stored through sm.Value, which also calls
			// the owner's WriteSetting.
			double number = Convert.ToDouble(sm.Value) + clicks * (fineStep ? step.FineStep : step.NormalStep);
			sm.Value = FromDouble(Math.Max(validation.Min, Math.Min(validation.Max, number)));
		}

		private static ValidationAttribute GetValidation(ITypeDescriptorContext context)
		{
			return context?.PropertyDescriptor?.Attributes[typeof(ValidationAttribute)] as ValidationAttribute;
		}
	}

	public class IntTypeConverter : NumericTypeConverter
	{
		protected override object FromDouble(double value)
		{
			// Math.Round rounds halves to even here, so 2.5 becomes 2 and 3.5 becomes 4.
			return (int)Math.Round(value);
		}
	}

	public class FloatTypeConverter : NumericTypeConverter
	{
		protected override object FromDouble(double value)
		{
			return (float)value;
		}
	}

	public class DoubleTypeConverter : NumericTypeConverter
	{
		protected override object FromDouble(double value)
		{
			return value;
		}
	}
}
