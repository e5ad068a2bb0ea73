using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Dto;

/// <summary>
/// Структура с данными стиля текста
/// </summary>
[NativeAPI]
public struct TextStyleDto
{
    /// <summary>
    /// Имя
    /// </summary>
    [MarshalAsPrisarixString(NativeStringType.Cstr)]
    public string Name;
        
    /// <summary>
    /// Имя стиля
    /// </summary>
    [MarshalAsPrisarixString(NativeStringType.Cstr)]
    public string StyleName;
        
    /// <summary>
    /// Описание стиля 
    /// </summary>
    [MarshalAsPrisarixString(NativeStringType.Cstr)]
    public string Description;
        
    /// <summary>
    /// Размер 
    /// </summary>
    public double Size;
}
