using Avalonia.Controls;

namespace Prisarix.AgentChat.Palette;

sealed partial class FeedView : UserControl
{
}
