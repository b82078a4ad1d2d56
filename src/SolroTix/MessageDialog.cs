/*
 * Fills a dialog's title and message texts from the strings passed to Init; both text components
 * are assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolroTix {
    public class MessageDialog : Dialog {
        [SerializeField]
        private AbstractUGUIText title;

        [SerializeField]
        private AbstractUGUIText message;

        public void Init(string title, string message) {
            this.title.Text = title;
            this.message.Text = message;
        }
    }
}
