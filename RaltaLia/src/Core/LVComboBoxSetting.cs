using System;

namespace RaltaLia
{
	/// <summary>
	/// A setting chosen from a list: the given elements, or else the members of the enum type.
	/// With elements, the value must be the value of one of them.
	/// </summary>
	public class LVComboBoxSetting : LVSetting
	{
		public LVComboBoxSetting(object value, int id, string nameKey, string categoryKey, string descriptionKey, Type type,
			LVSettingCategory[] categories)
			: this(value, id, nameKey, categoryKey, descriptionKey, type, null, categories, null, null) { }

		public LVComboBoxSetting(object value, int id, string nameKey, string categoryKey, string descriptionKey, Type type,
			LVSettingCategory[] categories, IPersistor[] persistors, IValidater[] validaters)
			: this(value, id, nameKey, categoryKey, descriptionKey, type, null, categories, persistors, validaters) { }

		public LVComboBoxSetting(object value, int id, string nameKey, string categoryKey, string descriptionKey, Type type,
			LVSettingElement[] elements, LVSettingCategory[] categories, IPersistor[] persistors, IValidater[] validaters)
			: base(value, id, nameKey, categoryKey, descriptionKey, type, categories, null, persistors,
				elements == null ? validaters : Append(validaters, new ElementValidater(elements)))
		{
			Elements = elements;
		}

		/// <summary>The choices, null when they are the members of the enum type.</summary>
		public LVSettingElement[] Elements { get; }

		/// <summary>Key of the element holding the value; the value itself without elements.</summary>
		public object Key
		{
			get { return Elements == null ? Value : ElementValidater.Find(Elements, Value).Key; }
		}

		private static IValidater[] Append(IValidater[] validaters, IValidater validater)
		{
			IValidater[] all = new IValidater[(validaters == null ? 0 : validaters.Length) + 1];
			validaters?.CopyTo(all, 0);
			all[all.Length - 1] = validater;
			return all;
		}

		/// <summary>Refuses a value that no element holds.</summary>
		private class ElementValidater : IValidater
		{
			private readonly LVSettingElement[] mElements;

			public ElementValidater(LVSettingElement[] elements)
			{
				mElements = elements;
			}

			public static LVSettingElement Find(LVSettingElement[] elements, object value)
			{
				foreach (LVSettingElement element in elements)
					if (Equals(element.Value, value)) return element;
				return null;
			}

			public bool Validate(object value)
			{
				if (Find(mElements, value) == null)
					throw new LVValidaterException("Valeur absente de la liste: " + value);
				return true;
			}
		}
	}
}
