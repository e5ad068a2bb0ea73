/*
 * Abstract base for schema columns: it resolves the object factory when constructed, by default
 * reports ColumnWidth as its size, and sets no default sizes.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS.Reports.SchemaGenerator
{
	internal abstract class Column
	{
		protected readonly IWoObjectFactory WoObjectFactory;
		public abstract bool Resizeable { get; }

		protected Column()
		{
			WoObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
		}

		public abstract Point3d Draw(IAcadNet drawNet, Point3d point);

		public virtual double GetColumnSize()
		{
			return ColumnWidth;
		}

		public virtual void InitDefaultSizes()
		{
		}

		public double ColumnWidth
		{
			get;
			set;
		}
	}
}
