/*
 * Recolours a set of renderers in one of two modes, chosen once in Awake. If slot indexes are
 * listed, a shared MaterialPropertyBlock is applied to the chosen material slots and the shared
 * materials stay untouched. If none are listed, the first renderer's material instance is given to
 * every renderer and edited directly. The default colour and shader come from the first renderer,
 * and SetColor records the colour and whether it differs from that default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SolroTix
{
	public class RendererColorChanger : MonoBehaviour
	{
		public Renderer[] Rends
		{
			get
			{
				return this.rends;
			}
		}

		public Color CurrentColor { get; private set; }

		/// <summary>
		/// True while the colour differs from the default one.
		/// </summary>
		public bool IsColorChanged { get; set; }

		private void Awake()
		{
			// An empty inspector value falls back to the "_Color" property.
			if (this.colorPropertyName == string.Empty)
			{
				this.colorPropertyName = "_Color";
			}
			// Block mode exists only when slot indexes are listed; SetColor and SetShader branch
			// on whether the block was created.
			if (this.indexes.Count > 0)
			{
				this.block = new MaterialPropertyBlock();
				this.rends[0].GetPropertyBlock(this.block);
				this.defaultColor = this.rends[0].sharedMaterial.GetColor(this.colorPropertyName);
				this.defaultShader = this.rends[0].sharedMaterial.shader;
			}
			else
			{
				Material material = this.rends[0].material;
				this.defaultColor = material.GetColor(this.colorPropertyName);
				this.defaultShader = material.shader;
				// Gives every renderer the first renderer's material, so all of them start from
				// the same colour and shader.
				this.SetMaterial(material);
			}
			this.CurrentColor = this.defaultColor;
		}

		/// <summary>
		/// Makes the current colour the default, so SetDefaultColor restores it and SetColor
		/// compares against it.
		/// </summary>
		public void RegetDefaultColor()
		{
			this.defaultColor = this.CurrentColor;
		}

		public virtual void SetColor(Color color)
		{
			this.CurrentColor = color;
			this.IsColorChanged = color != this.defaultColor;
			if (this.block != null)
			{
				this.block.SetColor(this.colorPropertyName, color);
				// rends[i] pairs with indexes[i], and entries past the shorter list are skipped.
				// For example, with 3 renderers and 2 entries, the third renderer keeps its
				// colour.
				for (int i = 0; i < this.rends.Length && i < this.indexes.Count; i++)
				{
					foreach (int index in this.indexes[i].Indexes)
					{
						this.rends[i].SetPropertyBlock(this.block, index);
					}
				}
			}
			else
			{
				foreach (Material material in from rend in this.rends
				from mat in rend.materials
				select mat)
				{
					material.SetColor(this.colorPropertyName, color);
				}
			}
		}

		public void SetDefaultColor()
		{
			this.SetColor(this.defaultColor);
		}

		public void SetShader(Shader shader)
		{
			// Block mode leaves shaders unchanged.
			if (this.block != null)
			{
				return;
			}
			for (int i = 0; i < this.rends.Length; i++)
			{
				this.rends[i].material.shader = shader;
			}
		}

		public void SetDefaultShader()
		{
			for (int i = 0; i < this.rends.Length; i++)
			{
				this.rends[i].material.shader = this.defaultShader;
			}
		}

		public void SetMaterial(Material mat)
		{
			for (int i = 0; i < this.rends.Length; i++)
			{
				this.rends[i].material = mat;
			}
		}

		protected MaterialPropertyBlock block;

		[SerializeField]
		protected Renderer[] rends;

		[SerializeField]
		private string colorPropertyName;

		[SerializeField]
		private List<RendererColorChanger.IndexData> indexes = new List<RendererColorChanger.IndexData>();

		private Color defaultColor;

		private Shader defaultShader;

		[Serializable]
		private class IndexData
		{
			public int[] Indexes;
		}
	}
}
