/*
 * Every member returns the fixed string "NOT WP"; ShareIMG ignores its image name and bytes, and
 * no member reads or changes any state.
 */
namespace WPUtils {
	public class Utils {
		//*******************************************
		public static string GetDeviceName {
			get {
				return "NOT WP";
			}
		}
		//*******************************************
		public string ReturnGalleryFolder {
			get {
				return "NOT WP";
			}
		}
		//*******************************************
		public string ShareIMG(string imgName, byte[] imgPng){
			return "NOT WP";
		}
		//*******************************************
	}
}
