/*
 * A grid layout that recomputes its cell size before each layout pass, so that constraintCount
 * columns fill the rect width. Each of the four layout callbacks resizes before running the base
 * grid logic. The cell height follows the current cell aspect ratio, so the shape set in the
 * inspector is preserved.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalreLia.UI
{
    public class ResizedGridLayoutGroup : GridLayoutGroup
    {
        private RectTransform _transform;
        /// <summary>
        /// Cached RectTransform of this object, read for its current rect width.
        /// </summary>
        private RectTransform transform
        {
            get
            {
                if (!_transform)
                {
                    _transform = GetComponent<RectTransform>();
                }

                return _transform;
            }
        }

        public override void CalculateLayoutInputHorizontal()
        {
            Resize();
            base.CalculateLayoutInputHorizontal();
        }

        public override void CalculateLayoutInputVertical()
        {
            Resize();
            base.CalculateLayoutInputVertical();
        }

        public override void SetLayoutHorizontal()
        {
            Resize();
            base.SetLayoutHorizontal();
        }

        public override void SetLayoutVertical()
        {
            Resize();
            base.SetLayoutVertical();
        }

        /// <summary>
        /// Shares the width among constraintCount columns; each cell keeps its aspect.
        /// </summary>
        public void Resize()
        {
            // Example: rect width 1000, padding 20 + 20, spacing.x 10 and 3 columns give (1000 -
            // 40 - 20) / 3, about 313.33.
            float width = (transform.rect.width - padding.horizontal - spacing.x * (constraintCount - 1)) / constraintCount;
            // Example: a 200 by 100 cell becomes about 313.33 by 156.67; the ratio carries over to
            // the next call.
            cellSize = new Vector2(width, width * cellSize.y / cellSize.x);
        }
    }
}
