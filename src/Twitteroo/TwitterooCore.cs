/*
 * Talks to Twitter over HTTPS with the stored account, sending every call through Request, which
 * returns the parsed XML reply. GetTimeline reads the friends or public feed and wraps each user
 * element, with its nested status, in a User. ChangeStatus posts URL-encoded text and wraps the
 * first user element of the reply. Request sends a GET when postData is null and a form POST
 * otherwise.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;

namespace ObraRo.Twitteroo {
  /// <summary>
  /// The Twitter client: reads the timelines and posts status updates
  /// with the account's HTTP Basic authentication.
  /// </summary>
  public class TwitterooCore {
    private static readonly string TWITTER_API_URL = "https://twitter.com/";

    private string _username;
    private string _password;

    public TwitterooCore(string username, string password) {
      _username = username;
      _password = password;
    }

    public Users GetTimeline(Timeline timeline) {
      // Friends is the default, so any value other than Public reads the friends feed.
      string path = "statuses/friends_timeline.xml";
      if (timeline == Timeline.Public)
        path = "statuses/public_timeline.xml";

      Users users = new Users();
      foreach (XmlElement user in Request(path, null).GetElementsByTagName("user")) {
        users.Add(new User(user));
      }

      return users;
    }

    public User ChangeStatus(string text) {
      XmlDocument xml = Request("statuses/update.xml",
        string.Format("status={0}", HttpUtility.UrlEncode(text)));

      return new User(xml.GetElementsByTagName("user")[0] as XmlElement);
    }

    private XmlDocument Request(string path, string postData) {
      WebRequest webRequest = WebRequest.Create(TWITTER_API_URL + path);
      webRequest.Credentials = new NetworkCredential(_username, _password);

      if (postData != null) {
        byte[] requestData = Encoding.UTF8.GetBytes(postData);

        webRequest.Method = "POST";
        webRequest.ContentType = "application/x-www-form-urlencoded";
        // ContentLength must be the byte count rather than the character count, so it is taken
        // from the UTF-8 bytes.
        webRequest.ContentLength = requestData.Length;

        using (Stream requestStream = webRequest.GetRequestStream()) {
          requestStream.Write(requestData, 0, requestData.Length);
        }
      }

      XmlDocument xml = new XmlDocument();
      // A null XmlResolver keeps LoadXml from fetching external resources, such as DTDs, that the
      // reply names.
      xml.XmlResolver = null;

      using (WebResponse webResponse = webRequest.GetResponse())
      using (StreamReader responseStream = new StreamReader(webResponse.GetResponseStream())) {
        xml.LoadXml(responseStream.ReadToEnd());
      }

      return xml;
    }
  }
}
