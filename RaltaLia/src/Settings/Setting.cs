using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Settings
{
	public delegate void SettingsHandler(object sender, SettingEventArgs args);

	public class SettingEventArgs : EventArgs
	{
		public SettingEventArgs(SettingModifier setting)
		{
			Setting = setting;
		}

		public SettingModifier Setting { get; }
	}

	/// <summary>
	/// Base of the settings shown in a PropertyGrid: each public property of the derived class is a
	/// setting, named through its [Translation] and edited through a SettingModifier.
	/// </summary>
	public class Setting : CustomTypeDescriptor
	{
		private static readonly Hashtable sManagers = new Hashtable();
		private readonly ArrayList mModifiers = new ArrayList();

		public Setting()
		{
			foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (property.GetIndexParameters().Length == 0)
					mModifiers.Add(new SettingModifier(this, property));
			Translate();
		}

		/// <summary>Asks the grid showing the settings to redraw.</summary>
		public event EventHandler RefreshNotification;

		/// <summary>The modifier of the property, null if there is none.</summary>
		public SettingModifier this[string propertyName]
		{
			get
			{
				foreach (SettingModifier modifier in mModifiers)
					if (modifier.Name == propertyName) return modifier;
				return null;
			}
		}

		/// <summary>
		/// Text of the key in the table resourceName of the assembly, current language; null if missing.
		/// An assembly without that table answers null at once (a ResourceManager would search the
		/// satellite assemblies of the language at every call).
		/// </summary>
		public static string GetText(Assembly asm, string resourceName, string key)
		{
			ResourceManager manager;
			lock (sManagers)
			{
				string name = resourceName + ", " + asm.FullName;
				if (!sManagers.ContainsKey(name))
					sManagers[name] = Array.IndexOf(asm.GetManifestResourceNames(), resourceName + ".resources") < 0 ? null : new ResourceManager(resourceName, asm);
				manager = (ResourceManager)sManagers[name];
			}
			return LVLanguage.GetString(manager, key);
		}

		/// <summary>Reads the names, categories and descriptions again in the current language.</summary>
		public void Translate()
		{
			foreach (SettingModifier modifier in mModifiers)
				modifier.Translate();
			OnRefreshNotification();
		}

		/// <summary>Category key of the category shown as label, null if none.</summary>
		public string GetCategoryKeyFromDisplayName(string label)
		{
			foreach (SettingModifier modifier in mModifiers)
				if (modifier.CategoryKey != null && modifier.Category.Trim() == label.Trim())
					return modifier.CategoryKey;
			return null;
		}

		/// <summary>Called after a property was set through its modifier: raises its SettingsChanged.</summary>
		public virtual void WriteSetting(string propertyName)
		{
			this[propertyName].OnSettingsChanged();
		}

		/// <summary>Sets every property having a [DefaultValue] to that value.</summary>
		public void ApplyDefaultValues()
		{
			foreach (SettingModifier modifier in mModifiers)
				if (modifier.Attributes[typeof(DefaultValueAttribute)] is DefaultValueAttribute value)
					modifier.Value = value.Value;
		}

		internal void OnRefreshNotification()
		{
			RefreshNotification?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The visible properties.</summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection properties = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
			foreach (SettingModifier modifier in mModifiers)
				if (modifier.Visible && modifier.IsBrowsable)
					properties.Add(modifier);
			return properties;
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
	}

	/// <summary>
	/// Handle on one property of a Setting: its value, state in the grid and change event. Categories
	/// are prefixed by as many tabs as their order, so a higher order comes first in the grid.
	/// </summary>
	public class SettingModifier : PropertyDescriptor
	{
		private readonly Setting mOwner;
		private readonly PropertyInfo mProperty;
		private readonly TranslationAttribute mTranslation;
		private bool mReadOnly;
		private bool mVisible = true;
		private string mDisplayName;
		private string mCategory;
		private string mDescription;

		internal SettingModifier(Setting owner, PropertyInfo property)
			: base(property.Name, Attribute.GetCustomAttributes(property))
		{
			mOwner = owner;
			mProperty = property;
			mTranslation = (TranslationAttribute)Attributes[typeof(TranslationAttribute)];
			mReadOnly = !property.CanWrite || ((ReadOnlyAttribute)Attributes[typeof(ReadOnlyAttribute)]).IsReadOnly;
			TypeConverterAttribute converter = (TypeConverterAttribute)Attributes[typeof(TypeConverterAttribute)];
			Type type = converter.ConverterTypeName.Length == 0 ? null : Type.GetType(converter.ConverterTypeName);
			if (type == null || !typeof(TypeConverter).IsAssignableFrom(type))
				Converter = TypeDescriptor.GetConverter(property.PropertyType);
			else if (type.GetConstructor(new Type[] { typeof(Type) }) != null)
				Converter = (TypeConverter)Activator.CreateInstance(type, property.PropertyType);
			else
				Converter = (TypeConverter)Activator.CreateInstance(type);
		}

		public event SettingsHandler SettingsChanged;

		public string PropertyName
		{
			get { return Name; }
		}

		/// <summary>Setting it stores the property and calls the owner's WriteSetting.</summary>
		public object Value
		{
			get { return mProperty.GetValue(mOwner, null); }
			set
			{
				mProperty.SetValue(mOwner, value, null);
				mOwner.WriteSetting(Name);
			}
		}

		public bool ReadOnly
		{
			get { return mReadOnly; }
			set { mReadOnly = value; mOwner.OnRefreshNotification(); }
		}

		public bool Visible
		{
			get { return mVisible; }
			set { mVisible = value; mOwner.OnRefreshNotification(); }
		}

		/// <summary>Enum values offered by the EnumerationConverter; all values when null.</summary>
		public object[] AllowedEnumValues { get; set; }

		public override TypeConverter Converter { get; }

		/// <summary>Type of the Converter.</summary>
		public Type TypeConverter
		{
			get { return Converter.GetType(); }
		}

		internal string CategoryKey
		{
			get { return mTranslation == null ? null : mTranslation.CategoryKey; }
		}

		public override string DisplayName
		{
			get { return mDisplayName ?? Name; }
		}

		public override string Category
		{
			get { return mCategory ?? base.Category; }
		}

		public override string Description
		{
			get { return mDescription ?? base.Description; }
		}

		internal void Translate()
		{
			if (mTranslation == null) return;
			Assembly asm = mProperty.DeclaringType.Assembly;
			mDisplayName = Setting.GetText(asm, mTranslation.ResourceBaseName, mTranslation.NameKey) ?? mTranslation.NameKey;
			mCategory = new string('\t', mTranslation.CategoryOrder)
				+ (Setting.GetText(asm, mTranslation.ResourceBaseName, mTranslation.CategoryKey) ?? mTranslation.CategoryKey);
			mDescription = string.IsNullOrEmpty(mTranslation.DescriptionKey) ? ""
				: Setting.GetText(asm, mTranslation.ResourceBaseName, mTranslation.DescriptionKey) ?? mTranslation.DescriptionKey;
		}

		internal void OnSettingsChanged()
		{
			SettingsChanged?.Invoke(mOwner, new SettingEventArgs(this));
		}

		public override Type ComponentType
		{
			get { return mProperty.DeclaringType; }
		}

		public override bool IsReadOnly
		{
			get { return mReadOnly; }
		}

		public override Type PropertyType
		{
			get { return mProperty.PropertyType; }
		}

		public override object GetValue(object component)
		{
			return Value;
		}

		public override void SetValue(object component, object value)
		{
			Value = value;
		}

		public override bool CanResetValue(object component)
		{
			return Attributes[typeof(DefaultValueAttribute)] != null && !Equals(((DefaultValueAttribute)Attributes[typeof(DefaultValueAttribute)]).Value, Value);
		}

		public override void ResetValue(object component)
		{
			Value = ((DefaultValueAttribute)Attributes[typeof(DefaultValueAttribute)]).Value;
		}

		public override bool ShouldSerializeValue(object component)
		{
			return CanResetValue(component);
		}
	}
}
