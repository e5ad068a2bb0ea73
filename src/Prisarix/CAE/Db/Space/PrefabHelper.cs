using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.Space;

/// <summary>
///     Помощник работы с префаб модульной сборкой.
/// </summary>
public sealed class PrefabHelper
{
	private readonly SpaceItemMatrix3d _matrix = new();
	private DbWrapperSpace? _cachedSpace;
	private DbPrefabModelKit? _cachedKitRef;

	/// <summary>
	///     Строковое представление применённой матрицы
	/// </summary>
	public string? PrefabMatrixStrData
	{
		get => _matrix.ToStringData();
		// Null or empty resets the matrix to a new default Matrix3dArray.
		set => _matrix.SetFromString(value!);
	}

	/// <summary>
	///     Матрица трансформации
	/// </summary>
	public ISpaceItemMatrix3d? LocalPrefabTransformation => _matrix;

	/// <summary>
	///     Получить графику 3D представления.
	/// </summary>
	/// <param name="directGraphic">Прямая графика объекта.</param>
	/// <param name="kitRef">Ссылка на модульную сборку.</param>
	/// <returns>Графика 3D представления префаба или null.</returns>
	public IDbGraphic? Resolve3dView(IDbGraphic? directGraphic, DbPrefabModelKit? kitRef)
	{
		// Without a kit the object's own graphic is used as is.
		if (kitRef == null)
		{
			return directGraphic ?? null;
		}

		// With a kit but no kit 3D entities, the result is null and the direct graphic is ignored.
		if (kitRef.Db3dView?.GraphicView is not { Entities: {} kitGraphics })
		{
			return null;
		}

		// Each call builds a new list of kit entities moved by the current matrix, so later matrix
		// changes are not reflected in results already returned.
		return new DbSpaceGraphics(
			kitGraphics
				.Select(e => e.TransformBy(
					_matrix.Position,
					_matrix.TransformationAxeX,
					_matrix.TransformationAxeY,
					_matrix.TransformationAxeZ))
				.ToList());
	}

	/// <summary>
	///     Получить пространство элементов префаб-сборки.
	/// </summary>
	/// <param name="owner">Владелец пространства.</param>
	/// <param name="kitRef">Ссылка на префаб сборку.</param>
	/// <returns>Пространство элементов префаб-сборки или null.</returns>
	public IDbSpace? GetSpace(IDbObject owner, DbPrefabModelKit? kitRef)
	{
		Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
		if (kitRef == null)
		{
			return null;
		}

		// The cache is keyed only on the identity of the kit reference; owner is used only when
		// the space is first built, so a later call with another owner and the same kit gets the
		// earlier space.
		if (_cachedSpace != null && ReferenceEquals(_cachedKitRef, kitRef))
		{
			return _cachedSpace;
		}

		_cachedKitRef = kitRef;
		_cachedSpace = new DbWrapperSpace(
			owner,
			new List<IDbSpaceItem>
			{
				new DbKitSpaceItem(kitRef, _matrix)
			});

		return _cachedSpace;
	}
}
