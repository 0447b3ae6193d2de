using System;
using System.ComponentModel;

namespace RaltaLia
{
	/// <summary>Object shown in a PropertyGrid whose properties are the descriptors put in Properties.</summary>
	public class PropertyBag : CustomTypeDescriptor
	{
		public PropertyDescriptorCollection Properties { get; } = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

		public override PropertyDescriptorCollection GetProperties()
		{
			return Properties;
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return Properties;
		}

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
	}
}
