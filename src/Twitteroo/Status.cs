using System.Xml;

namespace ObraRo.Twitteroo {
  /// <summary>
  /// A status (tweet), as Twitter returns it inside a user element.
  /// </summary>
  public class Status {
    private string _id;
    public string Id {
      get { return _id; }
    }
    private string _text;
    public string Text {
      get { return _text; }
    }
    private string _relativeCreatedAt;
    public string RelativeCreatedAt {
      get { return _relativeCreatedAt; }
    }

    /// <summary>
    /// Expects child elements id, text and relative_created_at; a missing one throws here. Values
    /// are kept as raw text.
    /// </summary>
    internal Status(XmlElement status) {
      _id = status["id"].InnerText;
      _text = status["text"].InnerText;
      _relativeCreatedAt = status["relative_created_at"].InnerText;
    }
  }
}
