/*
 * Two command events, BeforeDo and AfterDo, each passing the command to subscribers.
 */
namespace Prisarix.Studio.Core.Events;

public interface ICommandEvents
{
    event CommandHandler BeforeDo;
    event CommandHandler AfterDo;
}
