/*
 * Linear search that returns the first matching index when a value repeats.
 */
namespace main
{
	public static class Util
	{
		// 値の位置を返す (-1:なし)
		public static int Search(int[] list, int value)
		{
			return System.Array.IndexOf(list, value);
		}
	}
}
