using System;

namespace RaltaLia
{
	/// <summary>Persistence hook of a setting; settings are not persisted, callers pass null.</summary>
	public interface IPersistor
	{
	}

	/// <summary>Tag naming the panel section a setting is shown in; equal by name.</summary>
	public class LVSettingCategory
	{
		public LVSettingCategory(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public override bool Equals(object obj)
		{
			return obj is LVSettingCategory c && c.Name == Name;
		}

		public override int GetHashCode()
		{
			return Name == null ? 0 : Name.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>One choice of an LVComboBoxSetting: the key shown or written, and its value.</summary>
	public class LVSettingElement
	{
		public LVSettingElement(object key, object value)
		{
			Key = key;
			Value = value;
		}

		public object Key { get; }
		public object Value { get; }
	}

	/// <summary>
	/// A typed value with an Id. Every assignment, the first included, runs the validaters in
	/// order (they throw LVValidaterException) and then raises SettingChanged.
	/// Name, Category and Description are translation keys.
	/// </summary>
	public class LVSetting
	{
		private object mValue;
		private readonly IValidater[] mValidaters;

		public LVSetting(object value, int id, Type type, params IValidater[] validaters)
			: this(value, id, null, null, null, type, null, null, null, validaters) { }

		public LVSetting(object value, int id, string nameKey, string categoryKey, string descriptionKey, Type type,
			LVSettingCategory[] categories, IPersistor[] persistors, params IValidater[] validaters)
			: this(value, id, nameKey, categoryKey, descriptionKey, type, categories, null, persistors, validaters) { }

		/// <param name="typeConverter">Assembly qualified name of the TypeConverter that edits the value.</param>
		public LVSetting(object value, int id, string nameKey, string categoryKey, string descriptionKey, Type type,
			LVSettingCategory[] categories, IPersistor[] persistors, IValidater[] validaters, string typeConverter)
			: this(value, id, nameKey, categoryKey, descriptionKey, type, categories, null, persistors, validaters)
		{
			TypeConverter = typeConverter;
		}

		/// <param name="editorType">UITypeEditor that edits the value.</param>
		public LVSetting(object value, int id, string nameKey, string categoryKey, string descriptionKey, Type type,
			LVSettingCategory[] categories, Type editorType, IPersistor[] persistors, IValidater[] validaters)
		{
			Id = id;
			Name = nameKey;
			Category = categoryKey;
			Description = descriptionKey;
			Type = type;
			Categories = categories ?? new LVSettingCategory[0];
			EditorType = editorType;
			mValidaters = validaters ?? new IValidater[0];
			Validate(value);
			mValue = value;
		}

		public event EventHandler SettingChanged;

		public int Id { get; }
		public string Name { get; }
		public string Category { get; }
		public string Description { get; }
		public Type Type { get; }
		public LVSettingCategory[] Categories { get; }
		public Type EditorType { get; }
		public string TypeConverter { get; }

		public object Value
		{
			get { return mValue; }
			set
			{
				Validate(value);
				mValue = value;
				SettingChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>Sets the value from its text, as the property grid does.</summary>
		public void SetValueFromUI(string text)
		{
			Value = Type.IsEnum ? Enum.Parse(Type, text) : Convert.ChangeType(text, Type);
		}

		private void Validate(object value)
		{
			foreach (IValidater validater in mValidaters)
				validater.Validate(value);
		}

		/// <summary>The value (a number or an enum) as an int.</summary>
		public int ToInt()
		{
			return Convert.ToInt32(mValue);
		}

		public float ToFloat()
		{
			return Convert.ToSingle(mValue);
		}

		public override string ToString()
		{
			return mValue == null ? null : mValue.ToString();
		}
	}
}
