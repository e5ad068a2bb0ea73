using Prisarix.Studio.NoteCore;


namespace Prisarix.Acad.Ifaces
{
  /// <summary>
  /// Описание пояснения - расположение и внешний вид/формат.
  /// </summary>
  public interface ICaeNotePatternItem : INotePatternItem
  {
    /// <summary>
    /// Положение примечаний
    /// </summary>
    CadNoteTypeList NoteViewTypeProp { get; set; }

    /// <summary>
    /// Тип отображения стрелки линии примечаний
    /// </summary>
    AcadNoteLineArrow ArrowType { get; set; }

    /// <summary>Признак отображения пояснения в рамке</summary>
    bool HasOutLine { get; }

    /// <summary>
    /// Высота текста
    /// </summary>
    double TextHeight { get; set; }

    /// <summary>
    /// Имя текстового стиля
    /// </summary>
    string TextStyle { get; set; }

    /// <summary>Скрывать фон под пояснением</summary>
    bool HideBackground { get; }

    /// <summary>Положение пояснения</summary>
    CadNoteTypeList NoteViewType { get; }

    /// <summary>
    /// Признак, что пояснение имеет прямоугольную рамку
    /// </summary>
    bool HasRectBorder { get; }

    /// <summary>
    /// Признак, что пояснение имеет разделительную линию
    /// </summary>
    bool HasSplitLine { get; }
  }
}
