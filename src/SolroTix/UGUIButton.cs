/*
 * Wraps a uGUI Button: Awake hooks OnClick to the Button's click event, and each click sets
 * IsTapped, raises OnClickEvent and can slide a surface image back to its start position. When a
 * surface image is set, Awake also snapshots the colors of the UGUIParts under the button, and
 * later Color assignments tint each of them from that snapshot. IsTapped is cleared whenever the
 * object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SolroTix
{
	[RequireComponent(typeof(Button))]
	public class UGUIButton : UGUIParts
	{
		[SerializeField]
		private bool useAnimation;

		[SerializeField]
		private UGUIImage surfaceImage;

		private bool isInited;

		private Vector2 surfaceStartPos;

		private Button button;

		private Dictionary<UGUIParts, Color> defaultColorDictionary;

		public UnityEvent OnClickEvent = new UnityEvent();

		public Button Button
		{
			get
			{
				if (this.button == null)
				{
					this.button = base.GetComponent<Button>();
				}
				return this.button;
			}
		}

		public Button.ButtonClickedEvent onClick => this.Button.onClick;

		public Image image => this.Button.image;

		public bool interactable { get => this.Interactable; set => this.Interactable = value; }

		/// <summary>
		/// True once the button has been clicked since it was last enabled.
		/// </summary>
		public bool IsTapped { get; private set; }

		public bool Interactable
		{
			get
			{
				return this.Button.interactable;
			}
			set
			{
				this.Button.interactable = value;
			}
		}

		public enum State
		{
			Hidden,
			Normal
		}

		/// <summary>
		/// A hidden button takes no clicks; a normal one does.
		/// </summary>
		public void SetState(State state)
		{
			this.Interactable = state == State.Normal;
		}

		public void AddListener(UnityAction action)
		{
			this.Button.onClick.AddListener(action);
		}

		protected virtual void OnClick()
		{
			this.IsTapped = true;
			this.OnClickEvent.Invoke();
			if (this.useAnimation)
			{
				base.StartCoroutine(this.PlayPressedAnimation());
			}
		}

		/// <summary>
		/// Tweens the surface from wherever it is now to the position saved in Awake over half a
		/// second; the coroutine ends when the tween completes.
		/// </summary>
		private IEnumerator PlayPressedAnimation()
		{
			UGUIImage surface = this.surfaceImage;
			Vector2 startPos = surface.RectTransform.anchoredPosition;
			Vector2 finalPos = this.surfaceStartPos;
			yield return DOTween.To(delegate(float t)
			{
				surface.RectTransform.anchoredPosition = Vector2.Lerp(startPos, finalPos, t);
			}, 0f, 1f, 0.5f).WaitForCompletion();
			yield break;
		}

		public override Color Color
		{
			get
			{
				return this.Button.image.color;
			}
			set
			{
				this.Button.image.color = value;
				// Without a surface image Awake builds no snapshot, so only the button image
				// changes.
				if (this.defaultColorDictionary == null)
				{
					return;
				}
				foreach (KeyValuePair<UGUIParts, Color> keyValuePair in this.defaultColorDictionary)
				{
					UGUIParts key = keyValuePair.Key;
					if (key == this)
					{
						continue;
					}
					// Component-wise product with the saved color: a default of (1, 0.5, 0.5, 1)
					// tinted by (0.5, 0.5, 0.5, 1) becomes (0.5, 0.25, 0.25, 1).
					key.Color = keyValuePair.Value * value;
				}
			}
		}

		private void OnEnable()
		{
			this.IsTapped = false;
		}

		protected virtual void Awake()
		{
			this.Button.onClick.AddListener(this.OnClick);
			if (this.surfaceImage != null && !this.isInited)
			{
				this.isInited = true;
				this.surfaceStartPos = this.surfaceImage.RectTransform.anchoredPosition;
				this.defaultColorDictionary = new Dictionary<UGUIParts, Color>();
				// Includes inactive children and the button itself; the button's own entry is
				// skipped by the Color setter.
				foreach (UGUIParts part in base.gameObject.GetComponentsInChildren<UGUIParts>(true))
				{
					this.defaultColorDictionary.Add(part, part.Color);
				}
				// Turns the button image white; each other part is set to its saved color times
				// white, which is that color unchanged.
				this.Color = Color.white;
			}
		}
	}
}
