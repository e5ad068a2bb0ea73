/*
 * Stores an immutable 3×3 matrix of doubles as nine fields laid out column by column in memory,
 * starting with E00, E10 and E20, so each column takes three consecutive doubles. The factory
 * methods build it from row or column vectors through a private constructor that takes its
 * arguments row by row. Determinant feeds Inverse, which scales the transposed cofactor matrix by
 * the reciprocal of the determinant. The column getters reinterpret a stack copy of the matrix as
 * three Vector3 values. Equality and hashing cover all nine elements.
 */
namespace Prisarix.Common.ValueObjects.Common {
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Text;
	using Extensions;

	/// <summary>
	/// Explicit layout of the memory is specified because the matrix must be allocated on
	/// the stack in GetColumn method, in order to get vectors
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public readonly struct Matrix3 : IEquatable<Matrix3> {

		/// <summary>Row index: 0 Column index: 0</summary>
		[FieldOffset(sizeof(double) * 0)]
		public readonly double E00;

		/// <summary>Row index: 1 Column index: 0</summary>
		[FieldOffset(sizeof(double) * 1)]
		public readonly double E10;

		/// <summary>Row index: 2 Column index: 0</summary>
		[FieldOffset(sizeof(double) * 2)]
		public readonly double E20;

		/// <summary>Row index: 0 Column index: 1</summary>
		[FieldOffset(sizeof(double) * 3)]
		public readonly double E01;

		/// <summary>Row index: 1 Column index: 1</summary>
		[FieldOffset(sizeof(double) * 4)]
		public readonly double E11;

		/// <summary>Row index: 2 Column index: 1</summary>
		[FieldOffset(sizeof(double) * 5)]
		public readonly double E21;

		/// <summary>Row index: 0 Column index: 2</summary>
		[FieldOffset(sizeof(double) * 6)]
		public readonly double E02;

		/// <summary>Row index: 1 Column index: 2</summary>
		[FieldOffset(sizeof(double) * 7)]
		public readonly double E12;

		/// <summary>Row index: 2 Column index: 2</summary>
		[FieldOffset(sizeof(double) * 8)]
		public readonly double E22;

		/// <summary>
		/// Each vector becomes a column, so column1.X, column2.X and column3.X form row 0, because
		/// the constructor reads its arguments row by row.
		/// </summary>
		public static Matrix3 FromColumns(Vector3 column1, Vector3 column2, Vector3 column3)
			=> new Matrix3(column1.X,
				column2.X,
				column3.X,
				column1.Y,
				column2.Y,
				column3.Y,
				column1.Z,
				column2.Z,
				column3.Z);

		/// <summary>
		/// Row vectors pass straight through in the constructor's row-by-row argument order.
		/// </summary>
		public static Matrix3 FromRows(Vector3 row1, Vector3 row2, Vector3 row3)
			=> new Matrix3(row1.X,
				row1.Y,
				row1.Z,
				row2.X,
				row2.Y,
				row2.Z,
				row3.X,
				row3.Y,
				row3.Z);

		/// <summary>
		/// Arguments arrive in row-major order (eRC is row R, column C), while the assignments
		/// below follow the column-major field layout.
		/// </summary>
		private Matrix3(double e00, double e01, double e02, double e10, double e11, double e12, double e20, double e21, double e22) {
			E00 = e00;
			E10 = e10;
			E20 = e20;

			E01 = e01;
			E11 = e11;
			E21 = e21;

			E02 = e02;
			E12 = e12;
			E22 = e22;
		}

		/// <summary>
		/// How to compute Matrix3x3 determinant: <see href="https://math.stackexchange.com/a/368931"/> 
		/// </summary>
		public double Determinant() => (E00 * E11 * E22) + (E10 * E21 * E02) + (E20 * E01 * E12) - (E20 * E11 * E02) - (E10 * E01 * E22) - (E00 * E21 * E12);

		/// <summary>
		/// Inverse the matrix. <see href="https://en.wikipedia.org/wiki/Invertible_matrix#Inversion_of_3_%C3%97_3_matrices"/>
		/// </summary>
		/// <returns>Inversed matrix</returns>
		public Matrix3 Inverse() {
			double determinant = Determinant();

			// A singular matrix has no inverse, so the Guard throws on a zero determinant before
			// its reciprocal is taken.
			Guard.ThrowIf.Variable.IsZero(determinant, nameof(determinant));

			double invertedDeterminant = 1.0 / determinant;

			// Each aRC is the cofactor of element (C, R) divided by the determinant. For diag(2,
			// 4, 5) the determinant is 40 and a200 = (4·5)/40 = 0.5.
			double a200 = invertedDeterminant * (E11 * E22 - E12 * E21);
			double a210 = invertedDeterminant * (E12 * E20 - E10 * E22);
			double a220 = invertedDeterminant * (E10 * E21 - E11 * E20);

			double a201 = invertedDeterminant * (E02 * E21 - E01 * E22);
			double a211 = invertedDeterminant * (E00 * E22 - E02 * E20);
			double a221 = invertedDeterminant * (E01 * E20 - E00 * E21);

			double a202 = invertedDeterminant * (E01 * E12 - E02 * E11);
			double a212 = invertedDeterminant * (E02 * E10 - E00 * E12);
			double a222 = invertedDeterminant * (E00 * E11 - E01 * E10);

			return new Matrix3(a200, a201, a202, a210, a211, a212, a220, a221, a222);
		}

		/// <summary>
		/// Element (r, c) is the dot product of left's row r with right's column c.
		/// </summary>
		public static Matrix3 operator *(Matrix3 left, Matrix3 right) {
			double m00 = left.E00 * right.E00 + left.E01 * right.E10 + left.E02 * right.E20;
			double m10 = left.E10 * right.E00 + left.E11 * right.E10 + left.E12 * right.E20;

			double c20 = left.E20 * right.E00 + left.E21 * right.E10 + left.E22 * right.E20;
			double c01 = left.E00 * right.E01 + left.E01 * right.E11 + left.E02 * right.E21;
			double c11 = left.E10 * right.E01 + left.E11 * right.E11 + left.E12 * right.E21;
			double c21 = left.E20 * right.E01 + left.E21 * right.E11 + left.E22 * right.E21;
			double c02 = left.E00 * right.E02 + left.E01 * right.E12 + left.E02 * right.E22;
			double c12 = left.E10 * right.E02 + left.E11 * right.E12 + left.E12 * right.E22;
			double c22 = left.E20 * right.E02 + left.E21 * right.E12 + left.E22 * right.E22;

			// Results are passed row by row to match the private constructor.
			return new Matrix3(m00, c01, c02, m10, c11, c12, c20, c21, c22);
		}

		/// <summary>
		/// Return matrix element by indices
		/// </summary>
		public double this[int row, int column] {
			// The tuple is matched as (column, row), so (0, 1) means column 0, row 1 and returns
			// E10. Any index outside 0–2 throws.
			get => (column, row) switch {
				(0, 0) => E00,
				(0, 1) => E10,
				(0, 2) => E20,

				(1, 0) => E01,
				(1, 1) => E11,
				(1, 2) => E21,

				(2, 0) => E02,
				(2, 1) => E12,
				(2, 2) => E22,

				_ => throw new ArgumentOutOfRangeException()
			};
		}

		public Vector3 GetFirstColumn() => GetColumn(0);

		public Vector3 GetSecondColumn() => GetColumn(1);

		public Vector3 GetThirdColumn() => GetColumn(2);

		private unsafe Vector3 GetColumn(int column) {

			Guard.ThrowIf.Argument.OutOfRange(column, 0, 2, nameof(column));

			// Copying the matrix into a stack slot gives the Span below a fixed address without
			// any heap allocation.
			Matrix3* constructorPointer = stackalloc Matrix3[1];
			*constructorPointer = this;

			// convert matrix to list of vectors
			Span<Vector3> vectors = MemoryMarshal.Cast<Matrix3, Vector3>(new Span<Matrix3>(constructorPointer, 1));

			// The cast divides the 72-byte matrix by the Vector3 size. Length 3 confirms that
			// three vectors fit, which the column-to-index mapping relies on.
			Guard.ThrowIf.Invariant.Failed(vectors.Length == 3, "vectors.Length != 3");

			// if E00 == something in result of cast then vector = {E00, E10, E20}
			return vectors[column];
		}

		/// <summary>
		/// Uses double.Equals on each element, so NaN matches NaN here, unlike the == operator on
		/// doubles.
		/// </summary>
		public bool Equals(Matrix3 other)
			=> E00.Equals(other.E00)
				&& E10.Equals(other.E10)
				&& E20.Equals(other.E20)
				&& E01.Equals(other.E01)
				&& E11.Equals(other.E11)
				&& E21.Equals(other.E21)
				&& E02.Equals(other.E02)
				&& E12.Equals(other.E12)
				&& E22.Equals(other.E22);

		public override bool Equals(object obj) => obj is Matrix3 matrix && Equals(matrix);

		/// <summary>
		/// Hashes the same nine elements that Equals compares, so equal matrices hash alike.
		/// </summary>
		public override int GetHashCode() {
			HashCode result = new HashCode();
			result.Add(E00);
			result.Add(E10);
			result.Add(E20);
			result.Add(E01);
			result.Add(E11);
			result.Add(E21);
			result.Add(E02);
			result.Add(E12);
			result.Add(E22);

			return result.ToHashCode();
		}

		/// <summary>
		/// Starts with a newline, then writes three lines of three values each, with every value
		/// followed by a space.
		/// </summary>
		public override string ToString() {
			StringBuilder builder = new StringBuilder();
			builder.AppendLine();
			
			for (int rows = 0; rows < 3; rows++) {
				for (int columns = 0; columns < 3; columns++)
					builder.Append($"{this[columns, rows]} ");

				builder.AppendLine();
			}

			return builder.ToString();
		}

	}

}
