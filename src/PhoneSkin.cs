using SolroTix;
using UnityEngine;

public class PhoneSkin : ReplicaSkin
{
	/// <summary>
	/// Inspector references, assigned per prefab.
	/// </summary>
	public Animator Anim;

	public RendererColorChanger ColorChanger;

	public Transform WeightPos;

	// Background prefab and phone model that go with this skin, and its colour.
	public GameObject Background;

	public GameObject model;

	public PhoneColor phoneColor;
}
