/*
 * Ties AppData and GameView to a new form manager, which is also stored in AppData for IsTopForm;
 * orientation compares the view's width and height.
 */
namespace main
{
	using bririlin.unity.form;
	using surface;

	// アプリケーション
	public class App
	{
		public AppData apdat_;
		public GameView view_;
		public FormManager formMan_;

		public App(AppData apdat, GameView view)
		{
			apdat_ = apdat;
			view_ = view;
			formMan_ = new FormManager();
			apdat_.formMan_ = formMan_;
		}

		// 画面の向き (0:縦, 1:横)
		public int GetOrientation()
		{
			return view_.GetGameWidth() > view_.GetGameHeight() ? 1 : 0;
		}
	}
}
