/*
 * Gives a MonoBehaviour type a static Instance that is looked up lazily. The search goes first by
 * type, then to the object tagged "Respawn", and the result is cached. With dontDestroyOnLoad set,
 * the object Instance resolves to survives scene loads, and any other copy destroys its own
 * GameObject in Awake.
 */
using UnityEngine;

namespace SolroTix
{
	public class SingletonMonobehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		public static T Instance
		{
			get
			{
				if (SingletonMonobehaviour<T>.instance == null)
				{
					SingletonMonobehaviour<T>.instance = FindObjectOfType<T>();
				}
				if (SingletonMonobehaviour<T>.instance == null)
				{
					GameObject taggedObject = GameObject.FindGameObjectWithTag(SingletonMonobehaviour<T>.findTag);
					if (taggedObject != null)
					{
						SingletonMonobehaviour<T>.instance = taggedObject.GetComponent<T>();
					}
				}
				return SingletonMonobehaviour<T>.instance;
			}
		}

		protected virtual void Awake()
		{
			// A kept instance lives on through scene loads; the next scene's own copy goes.
			if (this.dontDestroyOnLoad)
			{
				if (SingletonMonobehaviour<T>.Instance != this)
				{
					Destroy(base.gameObject);
					return;
				}
				DontDestroyOnLoad(base.gameObject);
			}
		}

		protected virtual void Start()
		{
		}

		protected virtual void OnDestroy()
		{
			// Clears the cache so that the next Instance access searches the scene again.
			if (SingletonMonobehaviour<T>.instance != null)
			{
				SingletonMonobehaviour<T>.instance = default(T);
			}
		}

		private static readonly string findTag = "Respawn";

		private static T instance;

		[SerializeField]
		private bool dontDestroyOnLoad;
	}
}
