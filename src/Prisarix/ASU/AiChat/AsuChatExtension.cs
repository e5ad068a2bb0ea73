using Prisarix.AgentChat.Products;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using System.Diagnostics;
using Prisarix.Acad;

namespace Prisarix.ASU.AiChat;

[Component]
public sealed class AsuChatExtension
    : IExtension
{
    private readonly IAsuChat _chat;
    private readonly IAcadAppEventService _appEvents;

    public AsuChatExtension(IAsuChat chat, IAcadAppEventService appEvents)
    {
        Guard.ThrowIf.Argument.IsNull(chat);
        Guard.ThrowIf.Argument.IsNull(appEvents);
        _chat = chat;
        _appEvents = appEvents;
    }

    public void OnConnect(IStudio studio)
    {
        // Здесь делать нечего: чат поднимается, только когда в программе
        // открывается первый документ.
    }

    /// <summary>
    /// Subscribes once per startup; each raise of the event calls Start, which does nothing after
    /// the first time.
    /// </summary>
    public void OnStartUp(IStudio studio)
    {
        // Чат запускается не при загрузке модуля, а с первым открытым документом.
        _appEvents.FirstDocToBeOpened += StartChat;
    }

    public void OnAddInsUpdate(IStudio studio, IPlugIn plugIn) { }

    public void OnShutDown(IStudio studio) { }

    public void OnDisconnect(IStudio studio) { }

    private void StartChat()
    {
        // Сбой чата не должен ронять программу: ошибка только пишется в трассировку.
        try
        {
            _chat.Start();
        }
        catch (System.Exception exception)
        {
            Trace.WriteLine($"The AI chat did not start: {exception}");
        }
    }
}
