using System.Collections.Immutable;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// Изображение из текста вопроса: миниатюра, имя и открытие полного размера в
/// программе просмотра изображений.
/// </summary>
internal sealed class ImageViewModel {
    /// <summary>
    /// Name is the document the image came from; several images may share it.
    /// </summary>
    internal ImageViewModel(string name, ChatImage image) {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(image);

        Name = name;
        Image = image;
    }

    /// <summary>Имя файла документа, к которому относится изображение.</summary>
    public string Name { get; }

    /// <summary>Данные миниатюры.</summary>
    public ImmutableArray<byte> Thumbnail => Image.Thumbnail;

    internal ChatImage Image { get; }
}
