/*
 * Holds a transform as a Matrix3dArray and exposes its translation and three axes as points. The
 * whole matrix round-trips through a Base64 string.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.Space;

public sealed class SpaceItemMatrix3d : ISpaceItemMatrix3d
{
	private Matrix3dArray _xForm = new();

	public string ToStringData()
	{
		return BytesToHex(_xForm.ToBytes());
	}

	public void SetFromString(string data)
	{
		// Null or empty input resets the matrix to a fresh Matrix3dArray. Any other text must be
		// valid Base64, or Convert.FromBase64String throws FormatException.
		if (string.IsNullOrEmpty(data))
		{
			_xForm = new Matrix3dArray();
			return;
		}

		var xFormData = HexToBytes(data);

		_xForm = new Matrix3dArray(xFormData);
	}

	/// <summary>
	/// Encodes the bytes as Base64, the same form that HexToBytes decodes.
	/// </summary>
	private static string BytesToHex(byte[] data)
	{
		return System.Convert.ToBase64String(data);
	}

	private static byte[] HexToBytes(string hex)
	{
		return System.Convert.FromBase64String(hex);
	}

	public Point3d Position
	{
		get => _xForm.Translation;
		set => _xForm.Translation = value;
	}

	public Point3d TransformationAxeX
	{
		get => _xForm.AxisX;
		set => _xForm.AxisX = value;
	}

	public Point3d TransformationAxeY
	{
		get => _xForm.AxisY;
		set => _xForm.AxisY = value;
	}

	public Point3d TransformationAxeZ
	{
		get => _xForm.AxisZ;
		set => _xForm.AxisZ = value;
	}
}
