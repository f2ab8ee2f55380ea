/*
 * Cuts an Editor's text to its first MaxChars characters when the trigger fires. An unset MaxChars
 * leaves the text as it is.
 */
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Triggers
{
    public class MaximumTextLengthValidationTriggerAction : TriggerAction<Editor>
    {
        private string _prevValue = string.Empty;

        public int? MaxChars { get; set; }

        protected override void Invoke(Editor editor)
        {
            if (MaxChars != null)
            {
                if (editor.Text.Length > MaxChars.Value)
                {
                    // With MaxChars 5, "abcdefg" becomes "abcde".
                    editor.Text = editor.Text.Substring(0, MaxChars.Value);
                }
            }

            _prevValue = editor.Text;
        }
    }
}
