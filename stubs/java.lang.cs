// フレームワーク java.lang の代替実装
namespace java.lang
{
	// 数学関数
	public static class JMath
	{
		public static int Abs(int v)
		{
			return System.Math.Abs(v);
		}
	}

	// 文字列変換
	public static class JString
	{
		public static string ValueOf(int v)
		{
			return v.ToString();
		}
	}
}
