using UnityEngine;

namespace SolroTix
{
	/// <summary>
	/// Common text contract for screen-space labels, backed by either text component.
	/// </summary>
	public abstract class AbstractUGUIText : UGUIParts, IUIText, IUIParts
	{
		public abstract string Text { get; set; }

		public abstract int FontSize { get; set; }

		public abstract TextAnchor Alignment { get; set; }

		public abstract void SetFont(Font font);

		public void SetText(string text)
		{
			this.Text = text;
		}

		/// <summary>
		/// The part's own transform; icons drawn with the text sit under it.
		/// </summary>
		public Transform TopTransform => base.transform;

		public Label text => new Label(this);

		/// <summary>
		/// The text and size of the part, for callers that reach them as text.text and text.fontSize.
		/// </summary>
		public class Label
		{
			private readonly AbstractUGUIText owner;

			public Label(AbstractUGUIText owner)
			{
				this.owner = owner;
			}

			public string text { get => this.owner.Text; set => this.owner.Text = value; }

			public int fontSize { get => this.owner.FontSize; set => this.owner.FontSize = value; }
		}
	}
}
