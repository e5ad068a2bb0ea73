using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>A text label placed in the метафайл: текст, размер, выравнивание и ориентация.</summary>
/// <param name="Position">Опорная точка текста в метафайла.</param>
/// <param name="Text">Текст надписи.</param>
/// <param name="Height">Высота текста.</param>
/// <param name="Align">Выравнивание относительно <paramref name="Position"/>.</param>
/// <param name="IsVertical">Текст направлен вертикально вверх.</param>
public readonly record struct SchemeLabel(
    Point3d Position,
    string Text,
    double Height,
    RpAlign Align,
    bool IsVertical = false);
