using System.Collections.Generic;

namespace MailParser {
	/// <summary>
	/// The player's map bookmarks (MailBookmarkList.do), offered as coordinates to put in a mail
	/// or post. A reply without bookmark_array gives an empty list.
	/// </summary>
	public class BookmarkList {
		public SIM_Bookmark[]	bookmark_array = new SIM_Bookmark[0];	// ブックマーク一覧

		/// <summary>
		/// A missing number reads as 0 and a missing name as an empty string.
		/// </summary>
		public BookmarkList(Dictionary<string, object> dict) {
			List<SIM_Bookmark> list = new List<SIM_Bookmark>();
			object obj;
			if(dict != null && dict.TryGetValue("bookmark_array", out obj) && obj is List<object>) {
				foreach(object item in (List<object>)obj) {
					Dictionary<string, object> src = item as Dictionary<string, object>;
					if(src == null) {
						continue;
					}
					SIM_Bookmark bookmark = new SIM_Bookmark();
					bookmark.field_id	= ServerUtility.ToInt32(src, "field_id", 0);
					bookmark.x			= ServerUtility.ToInt32(src, "x", 0);
					bookmark.y			= ServerUtility.ToInt32(src, "y", 0);
					bookmark.level		= ServerUtility.ToInt32(src, "level", 0);
					bookmark.name		= ServerUtility.ToString(src, "name", string.Empty);
					list.Add(bookmark);
				}
			}
			bookmark_array = list.ToArray();
		}
	}
}
