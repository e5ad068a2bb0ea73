/*
 * Exposes one read-write flag, ShowBetaWnd, on implementing types.
 */
namespace Prisarix.Platform.UI.BetaNotifier;

public interface IBetaNotifierExtension
{
   bool ShowBetaWnd { get; set; }
}
