using System;

namespace Prisarix.Studio.Attributes
{
	/// <summary>
	/// Атрибут, определяющий параметры элемента
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class ItemAttribute : Prisarix.Reflection.ItemAttribute
	{
		/// <summary>
		/// Добавление элемента в виде первого в меню
		/// </summary>
		public bool IsAutoLoad { get; set; }

		/// <summary>
		/// Расширения файлов, в которых хранятся объекты элемента
		/// </summary>
		public string[] FileExt { get; set; }

		/// <summary>
		/// Тип класса, предназначенного для создания этого элемента в кач-ве родительского
		/// </summary>
		public Type Creator { get; set; }

		/// <summary>
		/// Тип класса, предназначенного для сериализации
		/// </summary>
		public Type? Serializer { get; set; }

		/// <summary>
		/// Призак пользовательского элемента
		/// </summary>
		public bool User { get; set; }


		protected ItemAttribute()
		{
			// Elements count as user elements unless a derived attribute turns this off.
			User = true;
			FileExt = new string[] { };
		}
		/// <summary>
		/// Генерация уникального хэш-кода для данного объекта
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Hash uses only Name, so attributes with the same name hash alike.
			return Name.GetHashCode();
		}
	}
}
