using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace ObraRo.Twitteroo {
  /// <summary>
  /// A Twitter user and the status that came with it.
  /// </summary>
  public class User {
    private string _id;
    public string Id {
      get { return _id; }
    }
    private string _name;
    public string Name {
      get { return _name; }
    }
    private string _screenName;
    public string ScreenName {
      get { return _screenName; }
    }
    private string _url;
    public string Url {
      get { return _url; }
    }
    private string _profileImageUrl;
    public string ProfileImageUrl {
      get { return _profileImageUrl; }
    }
    private Status _status;
    public Status Status {
      get { return _status; }
    }

    /// <summary>
    /// Every child element read here must be present. The indexer yields null for a missing one,
    /// and reading InnerText then throws.
    /// </summary>
    internal User(XmlElement user) {
      _id = user["id"].InnerText;
      _name = user["name"].InnerText;
      _screenName = user["screen_name"].InnerText;
      _url = user["url"].InnerText;
      _profileImageUrl = user["profile_image_url"].InnerText;
      _status = new Status(user["status"]);
    }

    /// <summary>
    /// A stable hash of a status id, to tell new statuses from those already shown.
    /// </summary>
    public static string Hash(string statusId) {
      using (MD5 md5 = MD5.Create()) {
        // The 16 hash bytes become uppercase hex pairs joined by hyphens, so the result is always
        // 47 characters. A null id throws.
        return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(statusId)));
      }
    }
  }
}
