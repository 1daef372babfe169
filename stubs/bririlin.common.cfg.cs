// フレームワーク bririlin.common.cfg の代替実装
namespace bririlin.common.cfg
{
	// ビルド設定（体験版）
	public static class Config
	{
		public static readonly bool TRIAL_VERSION = true;
	}
}
