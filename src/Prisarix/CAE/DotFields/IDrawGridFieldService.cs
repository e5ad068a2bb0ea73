using System;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.DotFields;

public interface IDrawGridFieldService
{
    /// <summary>
    /// Removes only fields of type TDotFiled that lie in the area.
    /// </summary>
    void RemoveDotFieldsFromArea<TDotFiled>(IAreaContour area)
        where TDotFiled : AcadDotField;

    /// <summary>
    /// Рисует ортогональную сетку точек поля внутри переданной площади
    /// </summary>
    /// <param name="dotFieldInstallData">Данные для рисования</param>
    /// <param name="beforeSave">Действия над АРМом точки перед сохранением</param>
    void DrawGrid<TDotFiled>(IDotFieldInstallData dotFieldInstallData, Action<TDotFiled> beforeSave = null)
        where TDotFiled : AcadDotField;
}
