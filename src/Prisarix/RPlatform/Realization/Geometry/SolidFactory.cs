namespace Prisarix.RPlatform.Realization.Geometry
{
	using Prisarix.Geometry.Objects;
	using Prisarix.RBim.RPlatform.Geometry;
	using Prisarix.ValueObjects.Common;
	using Guard;
	using Realization.Extensions;
	using System.Collections.Generic;
	using System.Linq;
	/// <summary>
	/// Реализует механизм создания примитивов трехмерной модели.
	/// </summary>
	internal sealed class SolidFactory : ISolidFactory
	{
		#region Методы
		/// <summary>
		/// Создает тело вращения.
		/// </summary>
		/// <param name="coordinateSystem">Локальная СК, в которой расположены все геометрии контуров.</param>
		/// <param name="curveLoops">Набор контуров.</param>
		/// <param name="first">Первый угол.</param>
		/// <param name="second">Второй угол.</param>
		/// <returns>Созданное тело.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="coordinateSystem"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="curveLoops"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="first"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="second"/> пустой.</exception>
		public ISolid CreateRevolvedGeometry
			(
				CoordinateSystem3D coordinateSystem,
				IEnumerable<ICurveLoop> curveLoops,
				Angle first,
				Angle second
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(coordinateSystem, nameof(coordinateSystem));
			Guard
				.ThrowIf
					.Argument
					.IsNull(curveLoops, nameof(curveLoops));
			Guard
				.ThrowIf
					.Argument
					.IsNull(first, nameof(first));
			Guard
				.ThrowIf
					.Argument
					.IsNull(second, nameof(second));
			// The frame takes the axes as given, so they must form a frame the host accepts or the
			// call throws.
			Autodesk.Revit.DB.Frame frame = new Autodesk.Revit.DB.Frame(
				coordinateSystem.Position.ToXyz(),
				coordinateSystem.X.ToXyz(),
				coordinateSystem.Y.ToXyz(),
				coordinateSystem.Z.ToXyz());
			// OfType silently skips loops that are not this layer's CurveLoop. If none remain, an
			// empty list reaches the host.
			var contours = (from
								curveLoop in curveLoops.OfType<CurveLoop>()
							select
								curveLoop.RevitCurveLoop).ToList();
			// Both angles are converted to radians before the call, so, for example, 90 degrees
			// becomes about 1.5708.
			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateRevolvedGeometry(
				frame,
				contours,
				(double)first.GetValueInRadians(),
				(double)second.GetValueInRadians()));
		}
		/// <summary>
		/// Создает тело вращения.
		/// </summary>
		/// <param name="coordinateSystem">Локальная СК, в которой расположены все геометрии контуров.</param>
		/// <param name="curveLoops">Набор контуров.</param>
		/// <param name="first">Первый угол.</param>
		/// <param name="second">Второй угол.</param>
		/// <param name="solidOptions">Параметры сетки и свойств, назначенных результирующей трехмерной геометрии.</param>
		/// <returns>Созданное тело.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="coordinateSystem"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="curveLoops"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="first"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="second"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="solidOptions"/> пустой.</exception>
		public ISolid CreateRevolvedGeometry
			(
				CoordinateSystem3D coordinateSystem,
				IEnumerable<ICurveLoop> curveLoops,
				Angle first,
				Angle second,
				ISolidOptions solidOptions
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(coordinateSystem, nameof(coordinateSystem));
			Guard
				.ThrowIf
					.Argument
					.IsNull(curveLoops, nameof(curveLoops));
			Guard
				.ThrowIf
					.Argument
					.IsNull(first, nameof(first));
			Guard
				.ThrowIf
					.Argument
					.IsNull(second, nameof(second));
			Guard
				.ThrowIf
					.Argument
					.IsNull(solidOptions, nameof(solidOptions));
			// This builds the same frame as the overload without options.
			Autodesk.Revit.DB.Frame frame = new Autodesk.Revit.DB.Frame(
				coordinateSystem.Position.ToXyz(),
				coordinateSystem.X.ToXyz(),
				coordinateSystem.Y.ToXyz(),
				coordinateSystem.Z.ToXyz());
			// Loops of any other implementation are skipped here, just as in the overload without
			// options.
			var contours = (from
								curveLoop in curveLoops.OfType<CurveLoop>()
							select
								curveLoop.RevitCurveLoop).ToList();
			// The cast requires options created by SolidOptionsFactory. Any other ISolidOptions
			// throws.
			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateRevolvedGeometry(
				frame,
				contours,
				(double)first.GetValueInRadians(),
				(double)second.GetValueInRadians(),
				((SolidOptions)solidOptions).RevitSolidOptions));
		}
		/// <summary>
		/// Создает компоновку (блок) путем выдавливания профиля по вектору направления.
		/// </summary>
		/// <param name="curveLoops">Контуры.</param>
		/// <param name="direction">Направление выдавливания контурных линий.</param>
		/// <param name="length">Длина компоновки.</param>
		/// <returns>Новый конструктивный блок.</returns>
		/// <exception cref="T:Prisarix.Guard.ParameterNullException">Параметр <paramref name="curveLoops"/> пустой.</exception>
		/// <exception cref="T:Prisarix.Guard.ParameterNullException">Параметр <paramref name="length"/> пустой.</exception>
		public ISolid CreateExtrusionGeometry
			(
				IEnumerable<ICurveLoop> curveLoops,
				Vector3D direction,
				Distance length
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(curveLoops, nameof(curveLoops));
			Guard
				.ThrowIf
					.Argument
					.IsNull(length, nameof(length));
			// The direction is not checked for null, and a null direction fails inside ToXyz. The
			// length is passed in feet, the host's internal unit, so, for example, 1 m becomes
			// about 3.2808 ft.
			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities
				.CreateExtrusionGeometry(new List<
					Autodesk.Revit.DB.CurveLoop>(from
						curveLoop in curveLoops.OfType<CurveLoop>()
					select
						curveLoop.RevitCurveLoop), direction.ToXyz(), (double)length.GetValueInFt()));
		}
		/// <summary>
		/// Создает компоновку (блок) путем выдавливания профиля по вектору направления.
		/// </summary>
		/// <param name="curveLoops">Контуры.</param>
		/// <param name="direction">Направление выдавливания контурных линий.</param>
		/// <param name="length">Длина компоновки.</param>
		/// <param name="solidOptions">Дополнительные опции.</param>
		/// <returns>Новый конструктивный блок.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="curveLoops"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="length"/> пустой.</exception>
		public ISolid CreateExtrusionGeometry
			(
				IEnumerable<ICurveLoop> curveLoops,
				Vector3D direction,
				Distance length,
				ISolidOptions solidOptions
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(curveLoops, nameof(curveLoops));
			Guard
				.ThrowIf
					.Argument
					.IsNull(length, nameof(length));
			// Unlike the revolved overload, solidOptions is not guarded here, so a null fails at
			// the cast or member access rather than through Guard.
			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.
				CreateExtrusionGeometry(new List<
					Autodesk.Revit.DB.CurveLoop>(from
						curveLoop in curveLoops.OfType<CurveLoop>()
					select
						curveLoop.RevitCurveLoop),
						direction.ToXyz(),
						(double)length.GetValueInFt(),
						((SolidOptions)solidOptions).RevitSolidOptions));
		}
		/// <summary>
		/// Создает тело смешивания, которое создает твердотельное тело, соединяя два контура - нижний и верхний - с отдельными вершинами.
		/// </summary>
		/// <param name="firstLoop">Первый контур.</param>
		/// <param name="secondLoop">Второй контур.</param>
		/// <param name="solidOptions">Дополнительные параметры сетки.</param>
		/// <returns>Созданная геометрия.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="firstLoop"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="secondLoop"/> пустой.</exception>
		public ISolid CreateBlendGeometry
			(
				ICurveLoop firstLoop,
				ICurveLoop secondLoop,
				ISolidOptions solidOptions = null
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(firstLoop, nameof(firstLoop));
			Guard
				.ThrowIf
					.Argument
					.IsNull(secondLoop, nameof(secondLoop));
			// Both loops must be this layer's CurveLoop, and any other implementation throws on
			// the cast.
			Autodesk.Revit.DB.CurveLoop firstRevitLoop = ((CurveLoop)firstLoop).RevitCurveLoop;
			Autodesk.Revit.DB.CurveLoop secondRevitLoop = ((CurveLoop)secondLoop).RevitCurveLoop;
			// A null for the options selects the host overload without options rather than passing
			// a null.
			if(solidOptions is null)
			{
				// A null vertex-pair list leaves the host to choose how the vertices of the two
				// loops are matched.
				return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateBlendGeometry(firstRevitLoop, secondRevitLoop, null));
			}
			Autodesk.Revit.DB.SolidOptions revitOptions = ((SolidOptions)solidOptions).RevitSolidOptions;
			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateBlendGeometry(firstRevitLoop, secondRevitLoop, null, revitOptions));
		}
		/// <summary>
		/// Выполняет проверку, можно ли текущий базовый геометрический объект преобразовать в твердое тело.
		/// </summary>
		/// <param name="geometryObject">Базовый геометрический объект.</param>
		/// <returns><see langword="true"/>, если усшпешно.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="geometryObject"/> пустой.</exception>
		public bool IsSuitable(IGeometryObject geometryObject)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(geometryObject, nameof(geometryObject));
			// The cast requires this layer's GeometryObject. Call this before Get, because Get
			// casts without checking.
			return ((GeometryObject)geometryObject).RevitObject is Autodesk.Revit.DB.Solid;
		}
		/// <summary>
		/// Возвращает тело на основе базового геометрического объекта.
		/// </summary>
		/// <param name="geometryObject">Базовый геометрический объект.</param>
		/// <returns>Геометрия {нативное тело}.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="geometryObject"/> пустой.</exception>
		public ISolid Get(IGeometryObject geometryObject)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(geometryObject, nameof(geometryObject));
			// This throws an InvalidCastException when the wrapped object is not a host Solid.
			return new Solid((Autodesk.Revit.DB.Solid)((GeometryObject)geometryObject).RevitObject);
		}
		#endregion
	}
}
