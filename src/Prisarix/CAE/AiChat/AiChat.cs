using Prisarix.AgentChat.Palette;
using Prisarix.AgentChat.Products;
using Prisarix.Scaffolding;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE.AiChat
{
    /// <summary>Чат с ИИ в студии: палитра чата, которую запускают и показывают по требованию.</summary>
    [Component]
    public sealed class AiChat : Disposable, IAiChat
    {
        private readonly IChatProduct _product;
        private readonly IDirectories _directories;
        private readonly global::Prisarix.Acad.IAcadAppEventService _appEvents;

        private Disposable? _palette;

        /// <summary>Создаёт чат продукта; палитра создаётся при первом запуске.</summary>
        public AiChat(IChatProduct product, IDirectories directories, global::Prisarix.Acad.IAcadAppEventService appEvents)
        {
            _product = product;
            _directories = directories;
            _appEvents = appEvents;
        }

        /// <summary>Запускает чат: палитра создаётся один раз. Повторный запуск ничего не делает.</summary>
        public void Start()
        {
            // A disposed chat must not create a new palette, so the check comes before anything
            // else.
            ThrowIfDisposed();
            // The palette already exists, so a repeated Start keeps the same palette and its
            // settings.
            if (_palette is not null) return;
            _palette = new ChatPalette(_product, _directories.LocalUserSettings);
        }

        /// <summary>Запускает чат, если ещё не запущен, и показывает его палитру.</summary>
        public void Show()
        {
            Start();
            // The pattern match also skips Show when the palette field holds some other Disposable
            // type.
            if (_palette is ChatPalette palette) palette.Show();
        }

        /// <summary>Запускает чат, если ещё не запущен, и открывает его окно настроек: по нажатию кнопки.</summary>
        public void ShowSettings()
        {
            Start();
            // Opening settings starts the chat first, so the button works even before any document
            // has opened.
            if (_palette is ChatPalette palette) palette.ShowSettings();
        }
    }
}
