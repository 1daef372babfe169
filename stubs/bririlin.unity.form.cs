// フレームワーク bririlin.unity.form の代替実装
namespace bririlin.unity.form
{
	using System.Collections.Generic;
	using bririlin.unity.ui;

	// 画面（フォーム）の基底
	public abstract class FormBase
	{
		protected FormManager formMan_;

		protected FormBase(FormManager formMan)
		{
			formMan_ = formMan;
			formMan.AddForm(this);
		}

		public abstract int GetId();

		public abstract void Draw(Graphics g);

		// 最前面なら true
		public bool Active()
		{
			return formMan_.GetTopForm() == this;
		}
	}

	// 開いているフォームのスタック
	public class FormManager
	{
		List<FormBase> forms_ = new List<FormBase>();

		public void AddForm(FormBase form)
		{
			forms_.Add(form);
		}

		public FormBase GetForm(int index)
		{
			return forms_[index];
		}

		public int GetFormIndex(FormBase form)
		{
			return forms_.IndexOf(form);
		}

		public FormBase GetTopForm()
		{
			return forms_.Count > 0 ? forms_[forms_.Count - 1] : null;
		}

		public int GetFormsNum()
		{
			return forms_.Count;
		}

		// 下から順に描く
		public void Draw(Graphics g)
		{
			for (int i = 0; i < forms_.Count; i++)
			{
				forms_[i].Draw(g);
			}
		}
	}
}
