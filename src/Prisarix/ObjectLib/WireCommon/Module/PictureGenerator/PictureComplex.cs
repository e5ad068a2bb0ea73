using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects;

namespace Prisarix.ObjectLib.WireCommon.Module.PictureGenerator
{
	/// <summary>
	/// Комплекс изображения
	/// </summary>
	[Obsolete, UgoType(Prisarix.Acad.Code.PictureEquipment, Text = "Picture", Version = 3, IsVisibleInUgoEditor = false)]
	public sealed class PictureComplex : AcadComplex
	{
		#region AcadObject member
		
		/// <summary>
		/// Номер версии
		/// </summary>
		public const int Version = 3;


		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="net"></param>
		public PictureComplex(IAcadNet net)
			: base(net)
		{ }
		
		#endregion
	}
}
