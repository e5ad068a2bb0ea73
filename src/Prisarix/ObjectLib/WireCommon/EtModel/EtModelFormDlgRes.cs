/*
 * The results a form can return. None is declared first, so it is 0 and the default.
 */
namespace Prisarix.ObjectLib.WireCommon.EtModel;

public enum EtModelFormDlgRes
{
    None,
    ShowObjects,
    CustomAction,
    ReopenForm
}
