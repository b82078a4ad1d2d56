namespace Dralavel
{
    /// <summary>
    /// The label of a button, whose sentence the button switches.
    /// </summary>
    public class SwitchSentenceLangText : TextParts
    {
        public void ChangeSentence(string sentence)
        {
            UpdateText(sentence);
        }
    }
}
