using System;

using Prisarix.Platform.Platform;

namespace Prisarix.Data.Forms.CustomControlServices
{
	/// <summary>
	/// Представляет атрибут, которым помечаются классы, являющиеся фильтрами контролов для сущностей.
	/// Используется при инициализации, для автоматического заполнения.
	/// </summary>
	/// <remarks>
	/// Применим к классам.
	/// Является регистратором типов.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Class,AllowMultiple = false,Inherited = false)]
	public sealed class ShowControlFilter : TypeRegistrarAttribute
	{
	}
}
