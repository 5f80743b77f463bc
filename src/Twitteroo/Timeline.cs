namespace ObraRo.Twitteroo {
  /// <summary>
  /// The Twitter timelines that Twitteroo can show.
  /// </summary>
  public enum Timeline {
    /// <summary>
    /// Any value other than Public makes GetTimeline read the friends timeline.
    /// </summary>
    Friends,
    Public
  }
}
