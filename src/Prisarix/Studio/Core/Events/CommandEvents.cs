namespace Prisarix.Studio.Core.Events;

/// <summary>
/// События выполнения команд студии: до и после выполнения.
/// </summary>
public class CommandEvents : ICommandEvents
{
    #region ICommandEvents

    public event CommandHandler BeforeDo;

    public event CommandHandler AfterDo;

    #endregion

    /// <summary>
    /// Сообщает, что команда сейчас будет выполнена.
    /// </summary>
    public void RaiseBeforeDo(ICommand command)
    {
        BeforeDo?.Invoke(command);
    }

    /// <summary>
    /// Сообщает, что команда выполнена.
    /// </summary>
    public void RaiseAfterDo(ICommand command)
    {
        AfterDo?.Invoke(command);
    }
}
