namespace Prisarix.Reflection
{
	using System;
	using System.Globalization;
	using System.Reflection;
	using Kit.Reflection;

	/// <summary>
	/// A property that an object does not declare: the value of one of its extension types. The
	/// property grid shows the properties of that value among the object's own; reading it asks
	/// the object for its extension value, and it cannot be set.
	/// </summary>
	public sealed class ExtendedPropInfo : PropertyInfo
	{
		private readonly Type _extensionType;

		/// <param name="name">Name of the property.</param>
		/// <param name="extensionType">The extension type whose value the property is.</param>
		public ExtendedPropInfo(string name, Type extensionType)
		{
			Name = name ?? throw new ArgumentNullException(nameof(name));
			_extensionType = extensionType ?? throw new ArgumentNullException(nameof(extensionType));
		}

		public override string Name { get; }

		public override Type PropertyType => _extensionType;

		public override Type DeclaringType => _extensionType;

		public override Type ReflectedType => _extensionType;

		public override PropertyAttributes Attributes => PropertyAttributes.None;

		public override bool CanRead => true;

		public override bool CanWrite => false;

		public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
		{
			return obj == null ? null : TypeExtensionUtils.ExtensionTypesService.GetExtensionValue(obj, _extensionType);
		}

		public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
		{
			throw new NotSupportedException("An extension value cannot be replaced.");
		}

		public override MethodInfo[] GetAccessors(bool nonPublic)
		{
			return new MethodInfo[0];
		}

		public override MethodInfo GetGetMethod(bool nonPublic)
		{
			return null;
		}

		public override MethodInfo GetSetMethod(bool nonPublic)
		{
			return null;
		}

		public override ParameterInfo[] GetIndexParameters()
		{
			return new ParameterInfo[0];
		}

		public override object[] GetCustomAttributes(bool inherit)
		{
			return new object[0];
		}

		public override object[] GetCustomAttributes(Type attributeType, bool inherit)
		{
			return (object[])Array.CreateInstance(attributeType, 0);
		}

		public override bool IsDefined(Type attributeType, bool inherit)
		{
			return false;
		}
	}
}
