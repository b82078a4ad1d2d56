/*
 * A UI Graphic that builds no mesh and ignores material and vertex dirty requests, so it draws
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalreLia.UI
{
    public class Panel : Graphic
    {
        public override void SetMaterialDirty() { }

        public override void SetVerticesDirty() { }

        protected override void OnPopulateMesh(VertexHelper vh) {}

    }
}
