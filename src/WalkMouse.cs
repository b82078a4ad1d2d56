/*
 * Drives a walker that shuttles along z between two points. Each frame it casts a ray straight
 * down, snaps the player's mouse onto any street-lamp ground the ray hits, and starts a trip when
 * it stands over the point for its current direction. Move runs the trip: 5 units toward -z going
 * forward, or 5 units toward +z followed by a 200° turn going back, and then flips the direction.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class WalkMouse : Mouse {
	[SerializeField]
	private float speed = 1f;
	
	[SerializeField]
	private Transform startPoint;
	
	[SerializeField]
	private Transform endPoint;
	
	private Ray ray;
	
	private RaycastHit hit;
	
	private	bool isMoveFoward;
	
	private	bool isMoving;
	
	protected override Transform mouseTransform
	{
		get
		{
			return this.transform;
		}
	}

	private void OnEnable()
	{
		this.isMoving = false;
	}

	private void Start()
	{
		this.isMoveFoward = true;
	}

	private void Update()
	{
		ray.origin = base.transform.position;
		ray.direction = -base.transform.up;
		
		if (Physics.Raycast(this.ray, out this.hit))
		{
			if (this.hit.transform.gameObject.CompareTag("StreetLampGround") == true)
            {
                // Puts the player's mouse on the hit point, raised by 0.3 of its x scale, so a
                // scale of 2 places it 0.6 units above the ground.
                GamePlayManager.Instance.Mouse.transform.position = this.hit.point + Vector3.up * (GamePlayManager.Instance.Mouse.transform.localScale.x * 0.3f);
			}
			
			// A trip starts only from the point that matches the direction: endPoint when going
			// forward, startPoint when going back.
			if (this.isMoving == false)
			{
				if (this.isMoveFoward == true)
				{
					if (this.hit.transform == this.endPoint)
					{
						StartCoroutine(this.Move());
					}
				}
				else
				{
					if (this.hit.transform == this.startPoint)
					{
						StartCoroutine(this.Move());
					}
				}
			}
		}
	}

	/// <summary>
	/// isMoving is set before the 0.5s wait, so Update starts no second trip meanwhile.
	/// </summary>
	private IEnumerator Move()
	{
		this.isMoving = true;
		
		yield return new WaitForSeconds(0.5f);
		
		if (this.isMoveFoward == true)
		{
            // The tween hands out a growing total offset; each step adds what it grew by, so the
            // trip is 5 units.
            var moved = Vector3.zero;
            var tween = DOTween.To(() => moved, x => { base.transform.position += x - moved; moved = x; },
                new Vector3(0, 0, -5f), 1.5f);
            yield return UtilClass.yieldPool.GetYield(()=>!tween.IsPlaying());
		}
		else
        {
            var moved = Vector3.zero;
            var tween = DOTween.To(() => moved, x => { base.transform.position += x - moved; moved = x; },
                new Vector3(0, 0, 5f), 1.5f);
            yield return UtilClass.yieldPool.GetYield(() => !tween.IsPlaying());
            {
	            var turn = transform.DORotate(new Vector3(0, 200, 0), 0.3f, RotateMode.LocalAxisAdd);
	            yield return UtilClass.yieldPool.GetYield(() => !turn.IsPlaying());
            }
        }

        // The 0.8 s pause and the direction flip come last, so the next trip waits until the ray
        // reaches the other point.
        yield return new WaitForSeconds(0.8f);
		
		this.isMoving = false;
		
		this.isMoveFoward = !this.isMoveFoward;
	}
}
