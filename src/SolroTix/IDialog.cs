/*
 * Contract for a dialog that can be shown and hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SolroTix
{
    public interface IDialog
    {
        void Show();
        void Hide();
    }
}
