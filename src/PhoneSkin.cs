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
}
