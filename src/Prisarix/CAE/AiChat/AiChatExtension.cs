/*
 * Subscribes at studio start-up to the application's event for the first document being opened,
 * and starts the chat from that event through the injected chat service. Every other extension
 * callback is empty. A failed start is written to the trace output and swallowed.
 */
using System;
using System.Diagnostics;
using Prisarix.Acad;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

using static Guard.ThrowIf;

namespace Prisarix.CAE.AiChat
{
    /// <summary>Расширение студии чата с ИИ: запускает чат с первым открытым документом.</summary>
    [Component]
    public sealed class AiChatExtension : IExtension
    {
        private readonly IAiChat _chat;
        private readonly IAcadAppEventService _appEvents;

        public AiChatExtension(IAiChat chat, IAcadAppEventService appEvents)
        {
            Argument.IsNull(chat, nameof(chat));
            Argument.IsNull(appEvents, nameof(appEvents));

            _chat = chat;
            _appEvents = appEvents;
        }

        public void OnConnect(IStudio studio)
        { }

        /// <summary>
        /// The chat start is tied to this event, not to the constructor. No shown callback removes
        /// the subscription.
        /// </summary>
        public void OnStartUp(IStudio studio)
        {
            // Чат запускают, когда открывается первый документ.
            _appEvents.FirstDocToBeOpened += StartChat;
        }

        public void OnAddInsUpdate(IStudio studio, IPlugIn plugIn)
        { }

        public void OnShutDown(IStudio studio)
        { }

        public void OnDisconnect(IStudio studio)
        { }

        private void StartChat()
        {
            // Catching every exception keeps a chat failure from reaching the code that raised the
            // document event.
            try
            {
                _chat.Start();
            }
            catch (Exception exception)
            {
                Trace.WriteLine("The AI chat did not start: " + exception);
            }
        }
    }
}
