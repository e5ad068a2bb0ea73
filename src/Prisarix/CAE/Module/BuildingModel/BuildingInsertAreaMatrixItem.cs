/*
 * Wraps a BuildingInsertAreaMatrix as a tree item whose editable properties read and write
 * straight through to that matrix. Each setter stores its value on the matrix and then calls
 * OnTextChanged, so the label, which is taken from the matrix's FullName, is re-read after every
 * edit. PropertyOrder 1 to 5 sets where the name, X, Y, Z and rotation angle appear in the
 * property grid.
 */
using System;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel
{
	public sealed class BuildingInsertAreaMatrixItem : ItemComposite
	{
		private readonly BuildingInsertAreaMatrix _matrix;

		public BuildingInsertAreaMatrixItem(BuildingInsertAreaMatrix matrix)
		{
			Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));
			_matrix = matrix;
		}

		public IBuildingInsertAreaMatrix Matrix => _matrix;

		public override string Text
		{
			get => _matrix.FullName;
			// The setter is empty, so assigning Text has no effect and the label can change only
			// through the matrix's FullName.
			set
			{
			}
		}

		[PropertyOrder(1)]
		[Property(Text = PlatformLocalizationDictionary.ИмяМатрицыВставки,
			Category = PlatformLocalizationDictionary.ИсходныеДанные)]
		public string MatrixName
		{
			get => _matrix.Name;
			set
			{
				// A null name is stored as an empty string.
				_matrix.Name = value ?? String.Empty;
				OnTextChanged();
			}
		}

		[PropertyOrder(2)]
		[Property(Text = "X", Category = PlatformLocalizationDictionary.ИсходныеДанные)]
		public double X
		{
			get => _matrix.X;
			set
			{
				_matrix.X = value;
				OnTextChanged();
			}
		}

		[PropertyOrder(3)]
		[Property(Text = "Y", Category = PlatformLocalizationDictionary.ИсходныеДанные)]
		public double Y
		{
			get => _matrix.Y;
			set
			{
				_matrix.Y = value;
				OnTextChanged();
			}
		}

		[PropertyOrder(4)]
		[Property(Text = "Z", Category = PlatformLocalizationDictionary.ИсходныеДанные)]
		public double Z
		{
			get => _matrix.Z;
			set
			{
				_matrix.Z = value;
				OnTextChanged();
			}
		}

		[PropertyOrder(5)]
		[Property(Text = PlatformLocalizationDictionary.УголПоворотаВДоляхСЧасовойСтрелки,
			Category = PlatformLocalizationDictionary.ИсходныеДанные)]
		public double RotationAngle
		{
			get => _matrix.RotationAngle;
			set
			{
				_matrix.RotationAngle = value;
				OnTextChanged();
			}
		}
	}
}
