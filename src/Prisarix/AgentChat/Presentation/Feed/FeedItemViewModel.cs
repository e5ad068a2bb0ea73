namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>An item of the feed (Designs/08).</summary>
internal abstract class FeedItemViewModel : ViewModel
{
  protected FeedItemViewModel()
  {
  }
}
