/*
 * Holds animation curves set in the inspector, keyed by curve type. The lookup dictionary is built
 * from the serialized array by Init, either when called directly or on the first request. Types
 * with no entry fall back to a straight line from 0 to 1.
 */
using System;
using System.Collections.Generic;
using SolroTix;
using UnityEngine;

/// <summary>アニメーション曲線の種類</summary>
public enum MyAnimationCurveType
{
	None,
	Linear,
	EaseInOut,
	Notification
}

/// <summary>アニメーション曲線のマスター</summary>
[CreateAssetMenu(
	 fileName = "MyAnimationCurves",
	 menuName = "Master/AnimationCurves",
	 order = 0)]
public class MyAnimationCurves : MySettingsObject<MyAnimationCurves>, IInitializable
{
	/// <summary>アニメーション曲線の要素</summary>
	[Serializable]
	private class Element
	{
		public MyAnimationCurveType Type = MyAnimationCurveType.None;
		public AnimationCurve Curve = default;
	}

	#region Field

	[SerializeField, OneLine]
	private Element[] elements = default;

	private Dictionary<MyAnimationCurveType, AnimationCurve> curveDic = default;

	#endregion Field

	#region Init

	/// <summary>初期化し値をセットする</summary>
	public void Init()
	{
		this.curveDic = new Dictionary<MyAnimationCurveType, AnimationCurve>();
		foreach (Element e in this.elements)
		{
			// Dictionary.Add throws on a repeated key, so each Type may appear only once in the
			// array.
			this.curveDic.Add(e.Type, e.Curve);
		}
	}

	#endregion Init

	#region Property

	/// <summary>アニメーション曲線を取得する</summary>
	/// <param name="type">アニメーション曲線のタイプ</param>
	public AnimationCurve GetAnimationCurve(MyAnimationCurveType type)
	{
		// Builds the dictionary on first use, so callers need not call Init beforehand.
		if (this.curveDic == null)
		{
			this.Init();
		}
		if (this.curveDic.ContainsKey(type))
		{
			return this.curveDic[type];
		}
		// Used for any type with no entry; for example, at time 0.5 this curve returns 0.5.
		return AnimationCurve.Linear(0f, 0f, 1f, 1f);
	}

	#endregion Property
}
