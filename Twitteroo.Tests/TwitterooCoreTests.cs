/*
 * Tests TwitterooCore directly, without the forms. Posting returns the posted User, and the
 * friends timeline then lists that post first. The friends timeline differs from the public one by
 * whom the account follows. A wrong password surfaces as a WebException, and User.Hash gives the
 * same result for the same input.
 */
using System.Linq;
using System.Net;
using NUnit.Framework;

namespace ObraRo.Twitteroo.Tests {
  [TestFixture]
  public class TwitterooCoreTests : TwitterooTest {
    /// <summary>
    /// The credentials are the same ones SaveAccount stores in the base SetUp.
    /// </summary>
    private readonly TwitterooCore _alex = new TwitterooCore("alex", "alex-secret");

    [Test]
    public void ChangeStatusPostsAndTheFriendsTimelineShowsItFirst() {
      // The ampersand and angle brackets must come back unchanged in both the result and the
      // timeline.
      User posted = _alex.ChangeStatus("Tea & <cake> for everyone");

      Assert.AreEqual("alex", posted.ScreenName);
      Assert.AreEqual("Alex Sample", posted.Name);
      Assert.AreEqual("Tea & <cake> for everyone", posted.Status.Text);

      User newest = _alex.GetTimeline(Timeline.Friends)[0];
      // Index 0 is the newest status, and matching ids show the post comes first.
      Assert.AreEqual(posted.Status.Id, newest.Status.Id);
      Assert.AreEqual("Tea & <cake> for everyone", newest.Status.Text);
      Assert.AreEqual("http://alex.example/", newest.Url);
      StringAssert.EndsWith("/alex.png", newest.ProfileImageUrl);
      Assert.AreEqual("less than a minute ago", newest.Status.RelativeCreatedAt);
    }

    [Test]
    public void FriendsTimelineKeepsToWhomTheAccountFollowsThePublicOneHasAll() {
      string jamies = Post("jamie");
      string robins = Post("robin");

      string[] friends = _alex.GetTimeline(Timeline.Friends).Select(user => user.Status.Text).ToArray();
      string[] everyone = _alex.GetTimeline(Timeline.Public).Select(user => user.Status.Text).ToArray();

      CollectionAssert.Contains(friends, jamies);
      CollectionAssert.DoesNotContain(friends, robins);
      CollectionAssert.Contains(everyone, robins);
    }

    [Test]
    public void AWrongPasswordThrows() {
      WebException refused = Assert.Throws<WebException>(
        () => new TwitterooCore("alex", "wrong").GetTimeline(Timeline.Public));
      // The refusal is an HTTP 401 carried in the exception's response.
      Assert.AreEqual(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);
      Assert.Throws<WebException>(() => new TwitterooCore("alex", "wrong").ChangeStatus("not mine"));
    }

    [Test]
    public void HashTellsStatusesApartTheSameWayEachTime() {
      // The same input gives the same hash, and different inputs give different hashes.
      Assert.AreEqual(User.Hash("41"), User.Hash("41"));
      Assert.AreNotEqual(User.Hash("41"), User.Hash("42"));
    }
  }
}
