using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel;

/// <summary>
/// Используется для хелпера указания сечения.
/// </summary>
[Component]
public class ShowDialogResultHelper : IShowDialogResultHelper
{
	/// <see cref="IShowDialogResultHelper.SetDialogResult"/>
	public void SetDialogResult(Acad.ErrCode result) => _showDialogResult = result;

	/// <see cref="IShowDialogResultHelper.GetDialogResult"/>
	public Acad.ErrCode GetDialogResult() => _showDialogResult;
	/// <summary>
	/// The field is static, so every instance shares one result; it reads as a cancel until a
	/// result is set.
	/// </summary>
	private static Acad.ErrCode _showDialogResult = Acad.ErrCode.eCancel;
}
