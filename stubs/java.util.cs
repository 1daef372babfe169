// フレームワーク java.util の代替実装
namespace java.util
{
	using System.Collections.Generic;

	// 型なしリスト
	public class Vector
	{
		List<object> list_ = new List<object>();

		public int Size()
		{
			return list_.Count;
		}

		public object ElementAt(int i)
		{
			// Out-of-range indexes throw ArgumentOutOfRangeException here, where java.util.Vector
			// throws ArrayIndexOutOfBoundsException.
			return list_[i];
		}

		public void AddElement(object o)
		{
			list_.Add(o);
		}
	}
}
