/*
 * Handler signature for command events that receives the command concerned.
 */
namespace Prisarix.Studio.Core.Events;

public delegate void CommandHandler(ICommand command);
