/*
 * UDP ports: monitors listen on Port, and checkers wait for answers on CheckAnswerPort.
 */
namespace Prisarix.Platform.Licensing.NetworkCheck;

internal class Constants
{
    public const int CheckAnswerPort = 15556;
    public const int Port            = 15555;
}
