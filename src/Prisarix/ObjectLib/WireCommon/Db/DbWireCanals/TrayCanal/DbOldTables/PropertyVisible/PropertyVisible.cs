using System.Collections.Generic;
using System.Linq;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.PropertyVisible
{
	/// <summary>
	/// Groups the visibility filters for tray add-on properties; each nested filter exposes only
	/// Visible, which is recomputed from the supplement on every read, so a change to the
	/// supplement shows at once.
	/// </summary>
	public class PropertyVisible
	{
		/// <summary>
		/// Покрытие
		/// </summary>
		public sealed class IsCanalSupplementCover : IFilterPropertyProvider
		{
			/// <summary>
			/// Конструктор
			/// </summary>
			/// <param name="supplement">Дополнение лотка</param>
			public IsCanalSupplementCover(ICanalSupplementProvider supplement)
			{
				// A null supplement is rejected here, so Visible never has to check for it later.
				Guard.ThrowIf.Argument.IsNull(supplement, nameof(supplement));

				_supplement = supplement;
			}


			/// <summary>
			/// Отображение
			/// </summary>
			public bool Visible => IsCover();

			/// <summary>
			/// Покрытие
			/// </summary>
			private bool IsCover() => _supplement.CanalSupplement == ScsCanalSupplementEnum.COVER;

			/// <summary>
			/// Дополнение лотка
			/// </summary>
			private readonly ICanalSupplementProvider _supplement;
		}

		/// <summary>
		/// Перегородка
		/// </summary>
		public sealed class IsCanalSupplementPartition : IFilterPropertyProvider
		{
			/// <summary>
			/// Конструктор
			/// </summary>
			/// <param name="supplement">Дополнение лотка</param>
			public IsCanalSupplementPartition(ICanalSupplementProvider supplement)
			{
				Guard.ThrowIf.Argument.IsNull(supplement, nameof(supplement));

				_supplement = supplement;
			}

			/// <summary>
			/// Отображение
			/// </summary>
			public bool Visible => IsPartition();


			/// <summary>
			/// Перегородка
			/// </summary>
			private bool IsPartition() => _supplement.CanalSupplement == ScsCanalSupplementEnum.PARTITION;

			/// <summary>
			/// Дополнение лотка
			/// </summary>
			private readonly ICanalSupplementProvider _supplement;
		}

		/// <summary>
		/// Прямой элемент крышки лотка
		/// </summary>
		public sealed class IsDbScsGutterSupplementComplexCover : IFilterPropertyProvider
		{
			/// <summary>
			/// Конструктор
			/// </summary>
			/// <param name="supplement">Дополнение лотка</param>
			public IsDbScsGutterSupplementComplexCover(IDbScsGutterSupplement supplement)
			{
				Guard.ThrowIf.Argument.IsNull(supplement, nameof(supplement));

				_supplement = supplement;
			}

			/// <summary>
			/// Отображение
			/// </summary>
			public bool Visible
			{
				get {
					// A cover check and a simple-cover check are built on every read; both must
					// hold, so a partition is hidden even if its other data match a simple cover.
					var isCanalSupplementCover = new IsCanalSupplementCover(_supplement);
					var isSimpleCover = new Prisarix.ObjectLib.WireCommon.Db.PropertyVisible.PropertyVisible.IsSimpleCover(_supplement);

					return isCanalSupplementCover.Visible && isSimpleCover.Visible;
				}
			}

			/// <summary>
			/// Дополнение лотка
			/// </summary>
			private readonly IDbScsGutterSupplement _supplement;
		}

		/// <summary>
		/// Дополнение лотка - покрытие и имеет ширину в типах покрытий
		/// </summary>
		public sealed class IsDbScsGutterSupplementCoverAndHasWidth : IFilterPropertyProvider
		{
			/// <summary>
			/// Конструктор
			/// </summary>
			/// <param name="supplement">Дополнение лотка</param>
			public IsDbScsGutterSupplementCoverAndHasWidth(IDbScsGutterSupplement supplement)
			{
				Guard.ThrowIf.Argument.IsNull(supplement, nameof(supplement));

				_supplement = supplement;
			}

			/// <summary>
			/// Отображение
			/// </summary>
			public bool Visible
			{
				get {
					// Only straight, bend and the two vertical bend cover types carry a width;
					// adding a cover type that has a width means adding it to this list too.
					List<ScsGcCoverType> hasWidthCoverTypes = new List<ScsGcCoverType>();
					hasWidthCoverTypes.Add(ScsGcCoverType.STRIGHT);
					hasWidthCoverTypes.Add(ScsGcCoverType.BEND);
					hasWidthCoverTypes.Add(ScsGcCoverType.VERTICAL_BEND_INNER);
					hasWidthCoverTypes.Add(ScsGcCoverType.VERTICAL_BEND_OUTER);
					var isCanalSupplementCover = new IsCanalSupplementCover(_supplement);

					// The cover type alone is not enough, because the supplement must also be a
					// cover; a partition with a matching cover type stays hidden.
					return hasWidthCoverTypes.Any(v => _supplement.CoverType == v) && isCanalSupplementCover.Visible;
				}
			}

			/// <summary>
			/// Дополнение лотка
			/// </summary>
			private readonly IDbScsGutterSupplement _supplement;
		}

		/// <summary>
		/// Дополнение лотка - покрытие и прямой элемент
		/// </summary>
		public sealed class IsDbScsGutterSupplementCoverAndStright : IFilterPropertyProvider
		{
			/// <summary>
			/// Конструктор
			/// </summary>
			/// <param name="supplement">Дополнение лотка</param>
			public IsDbScsGutterSupplementCoverAndStright(IDbScsGutterSupplement supplement)
			{
				Guard.ThrowIf.Argument.IsNull(supplement, nameof(supplement));

				_supplement = supplement;
			}

			/// <summary>
			/// Отображение
			/// </summary>
			public bool Visible
			{
				get {
					var isCanalSupplementCover = new IsCanalSupplementCover(_supplement);

					// True only for a cover whose cover type is straight, unlike the
					// straight-segment filter below.
					return isCanalSupplementCover.Visible && _supplement.CoverType == ScsGcCoverType.STRIGHT;
				}
			}

			/// <summary>
			/// Дополнение лотка
			/// </summary>
			private readonly IDbScsGutterSupplement _supplement;
		}

		/// <summary>
		/// Дополнение лотка - перегородка или покрытие и прямой элемент
		/// </summary>
		public sealed class IsDbScsGutterSupplementStrightSegment : IFilterPropertyProvider
		{
			/// <summary>
			/// Конструктор
			/// </summary>
			/// <param name="supplement">Дополнение лотка</param>
			public IsDbScsGutterSupplementStrightSegment(IDbScsGutterSupplement supplement)
			{
				Guard.ThrowIf.Argument.IsNull(supplement, nameof(supplement));

				_supplement = supplement;
			}

			/// <summary>
			/// Отображение
			/// </summary>
			public bool Visible => IsStrightSegment();

			/// <summary>
			/// Перегородка или покрытие и прямой элемент
			/// </summary>
			private bool IsStrightSegment()
			{
				// A partition counts as a straight segment whatever its cover type holds, so the
				// cover type is read only for other supplements.
				if (_supplement.CanalSupplement == ScsCanalSupplementEnum.PARTITION) {
					return true;
				}

				// This line does not check that the supplement is a cover, so any non-partition
				// supplement with a straight cover type passes.
				return _supplement.CoverType == ScsGcCoverType.STRIGHT;
			}

			/// <summary>
			/// Дополнение лотка
			/// </summary>
			private readonly IDbScsGutterSupplement _supplement;
		}
	}
}
