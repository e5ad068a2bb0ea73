using System;

namespace Prisarix.Utils.Point3d
{
	/// <summary>
	/// A placement stored as the 16 values of a 4x4 matrix (row by row, axes in the first three
	/// columns, the translation in the fourth) so that it can be kept as bytes. A new array is the
	/// identity.
	/// </summary>
	[Serializable]
	public sealed class Matrix3dArray
	{
		private const int Size = 16;

		private readonly double[] _values = new double[Size];

		public Matrix3dArray()
		{
			_values[0] = 1;
			_values[5] = 1;
			_values[10] = 1;
			_values[15] = 1;
		}

		/// <summary>
		/// Reads the 16 values written by <see cref="ToBytes"/>.
		/// </summary>
		public Matrix3dArray(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException(nameof(data));
			}

			if (data.Length != Size * sizeof(double))
			{
				throw new ArgumentException($"A matrix takes {Size * sizeof(double)} bytes, not {data.Length}.", nameof(data));
			}

			Buffer.BlockCopy(data, 0, _values, 0, data.Length);
		}

		public Point3d Translation
		{
			get => GetColumn(3);
			set => SetColumn(3, value);
		}

		public Point3d AxisX
		{
			get => GetColumn(0);
			set => SetColumn(0, value);
		}

		public Point3d AxisY
		{
			get => GetColumn(1);
			set => SetColumn(1, value);
		}

		public Point3d AxisZ
		{
			get => GetColumn(2);
			set => SetColumn(2, value);
		}

		public byte[] ToBytes()
		{
			var result = new byte[Size * sizeof(double)];
			Buffer.BlockCopy(_values, 0, result, 0, result.Length);
			return result;
		}

		private Point3d GetColumn(int column)
		{
			return new Point3d(_values[column], _values[4 + column], _values[8 + column]);
		}

		private void SetColumn(int column, Point3d value)
		{
			_values[column] = value.X;
			_values[4 + column] = value.Y;
			_values[8 + column] = value.Z;
		}
	}
}
