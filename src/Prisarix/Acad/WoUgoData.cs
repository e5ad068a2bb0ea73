using System;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad;

/// <summary>
/// A symbol (UGO) of the symbol base as the native core passes it: which symbol type and element
/// type it is, its name, the file it comes from, its catalog path and its preview image.
/// A symbol is identified by the type ids, the name and the file (see <see cref="IsSameUgoData"/>).
/// </summary>
[NativeAPI]
public struct WoUgoData
{
    /// <summary>
    /// Id of the symbol type.
    /// </summary>
    public int UgoTypeId;

    /// <summary>
    /// Id of the element type the symbol draws; zero or less when it is not bound to one.
    /// </summary>
    public int UgoElemTypeId;

    /// <summary>
    /// Name of the symbol (the block name).
    /// </summary>
    [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)]
    public string UgoName;

    /// <summary>
    /// File of the symbol base that holds the symbol.
    /// </summary>
    [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)]
    public string FileName;

    /// <summary>
    /// Catalog path of the symbol inside the symbol base.
    /// </summary>
    [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)]
    public string UgoCatalogPath;

    /// <summary>
    /// Whether <see cref="ImgPreview"/> holds a preview image.
    /// </summary>
    public bool IsPreviewImage;

    /// <summary>
    /// Bitmap handle (HBITMAP) of the preview image, owned by the native core.
    /// </summary>
    public IntPtr ImgPreview;

    /// <summary>
    /// Text that describes the element of the UGO to the user.
    /// </summary>
    [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)]
    public string UgoElemDesc;

    /// <summary>
    /// Filter of the database records the UGO may be bound to.
    /// </summary>
    [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)]
    public string DbFilter;

    /// <summary>
    /// Name of the UGO that shows the object on schemes.
    /// </summary>
    [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)]
    public string UgoSchemeName;

    /// <summary>
    /// Whether the UGO is a modifier of another object's UGO.
    /// </summary>
    public bool UgoModifier;

    /// <summary>
    /// Whether the UGO is a complex of other objects.
    /// </summary>
    public bool UgoComplex;

    /// <summary>
    /// Whether the UGO may be stretched along its axes.
    /// </summary>
    public bool IsStretch;

    /// <summary>
    /// True for the empty value: no type, no name and no file.
    /// </summary>
    public bool IsNull() =>
        UgoTypeId == 0 && UgoElemTypeId == 0 && string.IsNullOrEmpty(UgoName) && string.IsNullOrEmpty(FileName);

    /// <summary>
    /// Same symbol: same type ids, name and file; the catalog path and the preview do not count.
    /// </summary>
    public bool IsSameUgoData(WoUgoData other) =>
        UgoTypeId == other.UgoTypeId &&
        UgoElemTypeId == other.UgoElemTypeId &&
        string.Equals(UgoName ?? string.Empty, other.UgoName ?? string.Empty, StringComparison.Ordinal) &&
        string.Equals(FileName ?? string.Empty, other.FileName ?? string.Empty, StringComparison.Ordinal);

    public override string ToString() => UgoName + " (" + FileName + ")";
}
