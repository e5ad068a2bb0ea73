using System;
using System.Diagnostics;
using System.Globalization;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Представляет ключ устройства схемы автоматизации.
/// </summary>
/// <remarks>
/// Инициализирует новый экземпляр структуры <see cref="SchemeDeviceKey"/>.
/// </remarks>
/// <param name="ElementId">
/// Идентификатор конструктивного элемента.
/// </param>
/// <param name="TemplateId">
/// Идентификатор шаблона исполнения изделия.
/// </param>
/// <param name="UnitId">
/// Идентификатор изделия.
/// </param>
/// <param name="NodeId">
/// Идентификатор вершины дерева.
/// </param>
[DebuggerDisplay("{Text,nq}")]
public readonly record struct SchemeDeviceKey(Int32 ElementId, Int32 TemplateId, Int32 UnitId, Int32 NodeId)
{
    /// <summary>
    /// Создаёт ключ на основе структурного кода изделия в шкафу.
    /// </summary>
    /// <param name="elementId">
    /// Идентификатор конструктивного элемента.
    /// </param>
    /// <param name="templateId">
    /// Идентификатор шаблона исполнения изделия.
    /// </param>
    /// <param name="unitId">
    /// Идентификатор изделия.
    /// </param>
    public static SchemeDeviceKey OfUnit(Int32 elementId, Int32 templateId, Int32 unitId) => new SchemeDeviceKey(elementId, templateId, unitId, 0);

    /// <summary>
    /// Создаёт ключ на основе структурного кода изделия в шкафу.
    /// </summary>
    /// <param name="elementId">
    /// Идентификатор конструктивного элемента.
    /// </param>
    /// <param name="templateId">
    /// Идентификатор шаблона исполнения изделия.
    /// </param>
    /// <param name="unitId">
    /// Идентификатор изделия.
    /// </param>
    /// <param name="leadNodeId">
    /// Идентификатор базовой вершины спецификации для поиска позиционного обозначения.
    /// </param>
    public static SchemeDeviceKey OfUnit(Int32 elementId, Int32 templateId, Int32 unitId, Int32 leadNodeId) => new SchemeDeviceKey(elementId, templateId, unitId, leadNodeId);

    /// <summary>
    /// Создаёт ключ на основе кода вершины дерева.
    /// </summary>
    /// <param name="nodeId">
    /// Идентификатор вершины дерева.
    /// </param>
    public static SchemeDeviceKey OfNode(Int32 nodeId) => new SchemeDeviceKey(0, 0, 0, nodeId);

    /// <summary>
    /// Определяет принадлежность устройства схемы по текстовому описанию.
    /// </summary>
    /// <param name="text">
    /// Текстовое описание устройства.
    /// </param>
    public static AutomationSchemeSheets? SheetsOf(String text)
    {
        // Null is rejected, but an empty string passes and falls through to null.
        Guard.ThrowIf.Argument.IsNull(text);

        // An "E" prefix comes only from a key with a non-zero ElementId and non-zero UnitId, e.g.
        // "E5.T2.U7".
        if (text.StartsWith('E'))
        {
            return AutomationSchemeSheets.ByDivisionElement;
        }

        // A "T" prefix means ElementId was zero, e.g. "T2.U7" or "T2.U7.N9"; node-only keys such
        // as "N9" start with "N" and map to no sheet set.
        if (text.StartsWith('T'))
        {
            return AutomationSchemeSheets.ByNodeType;
        }

        return null;
    }

    /// <summary>
    /// Возвращает текстовое представление ключа устройства.
    /// </summary>
    public String Text
    {
        get
        {
            String text;
            // A node-only key is written as just "N{NodeId}", e.g. OfNode(9) gives "N9". This
            // holds only while UnitId is zero; any unit keeps the full form.
            if ((this.NodeId != 0) && (this.UnitId == 0))
            {
                return FormattableString.Invariant($"N{this.NodeId}");
            }

            // Invariant culture keeps the digits free of group separators or culture-specific
            // signs, so the same key always yields the same text and SheetsOf reads it the same
            // way.
            text = this.ElementId != 0
                ? FormattableString.Invariant($"E{this.ElementId}.T{this.TemplateId}.U{this.UnitId}")
                : FormattableString.Invariant($"T{this.TemplateId}.U{this.UnitId}");
            // A lead node is appended only when non-zero, so OfUnit(5, 2, 7) gives "E5.T2.U7" and
            // OfUnit(5, 2, 7, 9) gives "E5.T2.U7.N9".
            return this.NodeId != 0 ? FormattableString.Invariant($"{text}.N{this.NodeId}") : text;
        }
    }
}
