/*
 * Copies thirteen dimension values as doubles from a SchemaDimensions in a single constructor pass
 * and keeps the source object so that Layers can be forwarded to it. Each access to Layers reads
 * the source again, while the copied doubles stay fixed.
 */
using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.SCS.Reports.SchemaGenerator
{
	/// <summary>
	/// Snapshot of the schema dimensions taken at construction; later changes to SchemaDimensions
	/// are not picked up, except Layers, which is read live.
	/// </summary>
	internal sealed class CalcDimensions
	{
		/// <summary>
		/// Only Layers reads this field; the double properties do not use it after construction.
		/// </summary>
		private readonly SchemaDimensions _schemaDimensions;

		public CalcDimensions(SchemaDimensions schemaDimensions)
		{
			// A null argument is stored here and then throws on the next line's read, before any
			// property is set.
			_schemaDimensions = schemaDimensions;

			BoxHeight = schemaDimensions.BoxHeight;
			BoxPosHeight = schemaDimensions.BoxPosHeight;
			BoxWidth = schemaDimensions.BoxWidth;
			VerticalThreadDistance = schemaDimensions.VerticalThreadDistance;
			DefaultHorizontalThread1Pos = schemaDimensions.DefaultHorizontalThread1Pos;
			DefaultLineColumnWidth = schemaDimensions.DefaultLineColumnWidth;
			FloorHeight = schemaDimensions.FloorHeight;
			HorizontalThreadDistance = schemaDimensions.HorizontalThreadDistance;
			PipeBoxDistance = schemaDimensions.PipeBoxDistance;
			VerticalThread1PosInPipe = schemaDimensions.VerticalThread1PosInPipe;
			WpHeight = schemaDimensions.WpHeight;
			WpPosHeight = schemaDimensions.WpPosHeight;
			WpWidth = schemaDimensions.WpWidth;
		}

		/// <summary>
		/// Each private setter is used only by the constructor, so every value stays as it was
		/// copied for the life of the object.
		/// </summary>
		public double BoxHeight { get; private set; }

		public double BoxPosHeight { get; private set; }

		public double BoxWidth { get; private set; }

		public double VerticalThreadDistance { get; private set; }

		public double DefaultHorizontalThread1Pos { get; private set; }

		public double DefaultLineColumnWidth { get; private set; }

		public double FloorHeight { get; private set; }

		public double HorizontalThreadDistance { get; private set; }

		public double PipeBoxDistance { get; private set; }

		public double VerticalThread1PosInPipe { get; private set; }

		public double WpHeight { get; private set; }

		public double WpPosHeight { get; private set; }

		public double WpWidth { get; private set; }

		/// <summary>
		/// Indexed by thread bit position 0..6, so it needs at least seven entries.
		/// </summary>
		public List<AcadSystemLayer> Layers => _schemaDimensions.Layers;
	}
}
