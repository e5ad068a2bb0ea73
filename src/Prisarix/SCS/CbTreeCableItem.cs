using Prisarix.Utils;

namespace Prisarix.SCS;

/// <summary>
/// Элемент, представляющий кабель в ветке массива канала ,
/// в объекте "Контрольная таблица кабельных каналов"
/// </summary>
public sealed class CbTreeCableItem : GroomingCableItem
{
    //----------------------------------------------------------

    #region Свойства

    /// <summary>
    /// Текстовое свойство элемента
    /// </summary>
    public override string Text => base.Text + @" (" + VolumeLabel + @")";

    /// <summary>
    /// Цвет текста
    /// </summary>
    public override CwColor TextColor => IsAttached ? CwColors.Green : CwColors.DarkRed;

    #endregion

    //---------------------------------------------------

    #region Методы

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="cable">Кабель, к которому создается "Ветка"</param>
    /// <param name="id">Номер волокна</param>
    /// <param name="groomingItem">контейнер для элемента</param>
    /// <param name="volumeAttachment">Таблица привязки кабелей к .полкам</param>
    public CbTreeCableItem(ScsSegmentCable cable, int id,
        IGroomingItemProvider groomingItem, ScsCableVolumeAttachment volumeAttachment)
        : base(cable, id, groomingItem, volumeAttachment)
    {
    }

    /// <summary>
    /// Обновляет текущий элемент
    /// </summary>
    public void RefreshItemState()
    {
        // Raises all three change notifications so the view redraws the color, the text with its
        // volume label, and the images after the attachment changes.
        OnTextColorChanged();
        OnTextChanged();
        OnImagesChanged();
    }

    #endregion
}
