/*
 * Strips every non-digit character from an Entry's text each time the text changes. The entry's
 * own Text is overwritten in place, so the field only ever holds digits while the behavior is
 * attached.
 */
using System.Linq;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Behaviors
{
    public class NumericValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // Empty or whitespace-only text is left untouched, so "   " stays as typed, while " 1"
            // is not whitespace-only and becomes "1".
            if (!string.IsNullOrWhiteSpace(args.NewTextValue))
            {
                // Every non-digit is removed wherever it stands, so a pasted "12ab" becomes "12" and
                // "43a06" becomes "4306".
                ((Entry)sender).Text = new string(args.NewTextValue.Where(char.IsDigit).ToArray());
            }
        }
    }
}
