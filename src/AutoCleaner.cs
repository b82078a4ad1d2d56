/*
 * Drives a cleaner that, once powered, slides to the mirrored x of its parent door and fails the
 * stage when its cleaner model reports a collision. OnConnected starts the move only while isMoved
 * is false, and shows the failure alarm beside the cleaner. OnCleanerCollision runs through the
 * model's OnCollided event. It stops that move, knocks the cleaner back off the contact, and shuts
 * down the music, the timer and the light.
 */
using DG.Tweening;
using SolroTix;
using UnityEngine;

public class AutoCleaner : NoBatteryObject
{
	private bool IsRendererd
	{
		get
		{
			return this.isRendererd.GetOneRenderer();
		}
	}

	private void Awake()
	{
		this.isRendererd = base.GetComponent<IsRendered>();
		this.cleanerModel.OnCollided += this.OnCleanerCollision;
	}

	private void Start()
	{
		this.notFailureStage = false;
		this.alarm = GameObject.Find("EventManager").GetEventObject("failure");
	}

	public override void Init()
	{
		this.isMoved = false;
		Vector3 localPosition = base.transform.localPosition;
		base.transform.localPosition = new Vector3(localPosition.x, -1f, localPosition.z);
		this.isGameOver = false;
	}

	public override void OnConnected()
	{
		base.OnConnected();
		this.isGameOver = false;
		if (!this.isMoved)
		{
			// Drops any knock-back tween still on the transform before the new move.
			DOTween.Kill(base.transform, false);
			if (!this.notFailureStage)
			{
				this.alarm.SetActive(true);
				this.alarm.transform.position = new Vector3(base.transform.position.x, this.alarm.transform.position.y, base.transform.position.z - 1f);
			}
			Transform parent = base.transform;
			Vector3 position = parent.position;
			// Target x is the door's x negated: a cleaner at x 3 under a door at x 5 heads to x
			// -5, 8 units away, so with speed 2 the linear move takes 4 seconds.
			Vector3 end = new Vector3(-base.gameObject.GetComponentInParent<AutomaticDoor>().transform.position.x, position.y, position.z);
			this.isMoved = true;
			float duration = Vector3.Distance(position, end) / this.speed;
			base.transform.DOMove(end, duration, false).SetEase(Ease.Linear);
		}
	}

	public override void OnDisconnected()
	{
		base.OnDisconnected();
	}

	private void OnCleanerCollision(Collision col)
	{
		// isGameOver guards against repeated contacts; only the first one plays the effect, stops
		// the music and fails the stage.
		if (this.isGameOver)
		{
			return;
		}
		this.isGameOver = true;
		StageManager.Current.OnFailure();
		Vector3 normal = col.GetContact(0).normal;
		DOTween.Kill(base.transform, false);
		this.rumbaEff.Play();
		AudioManager.StopBGM();
		TimeManager timeManager = GameObject.FindObjectOfType<TimeManager>();
		// The timer stops only when a renderer is visible and no forced tutorial runs.
		if (this.isRendererd.GetOneRenderer() && !TutorialManager.forceTutorial)
		{
			timeManager.isStop = true;
		}
		// isMoved is set just below and cleared after 1.2 seconds; after that a new connection can
		// start another move.
		DOVirtual.DelayedCall(1.2f, delegate()
		{
			this.isMoved = false;
		}, false);
		this.isMoved = true;
		Vector3 position = base.transform.localPosition;
		position = new Vector3(position.x, 0.2f, position.z);
		// Knock-back goes against the first contact's normal, scaled by repulsionPower, from a
		// local height of 0.2.
		Vector3 pushBack = -normal * this.repulsionPower;
		base.transform.DOLocalMove(position + pushBack, 0.5f, false).SetEase(Ease.OutExpo);
		if (!this.notFailureStage)
		{
			this.alarm.SetActive(false);
		}
		GameObject.Find("LightHandle").transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.OutSine);
	}

	[SerializeField]
	private DustCleaner cleanerModel;

	[SerializeField]
	private float speed;

	[SerializeField]
	private float lifeTime;

	[SerializeField]
	private float repulsionPower;

	[SerializeField]
	private ParticleSystem rumbaEff;

	private IsRendered isRendererd;

	private bool isMoved;

	private bool isGameOver;

	private bool notFailureStage;

	// The stage's "failure" event object, shown while the cleaner runs.
	private GameObject alarm;
}
