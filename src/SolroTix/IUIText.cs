/*
 * Extends the UI part contract with text, font size and alignment.
 */
using UnityEngine;
using TMPro;

namespace SolroTix
{
    public interface IUIText : IUIParts
    {
        string Text { get; set; }
        int FontSize { get; set; }
        TextAnchor Alignment { get; set; }
    }
}
