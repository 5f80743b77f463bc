using System.Collections.Generic;

namespace ObraRo.Twitteroo {
  /// <summary>
  /// A timeline: one User for each status, newest first.
  /// </summary>
  public class Users : List<User> {
  }
}
