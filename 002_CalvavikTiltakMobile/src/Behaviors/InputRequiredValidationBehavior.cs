/*
 * Marks an Entry red while its text is null or empty, and returns it to the default background
 * once any text is present. The check runs again on every text change while the behavior is
 * attached.
 */
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Behaviors
{
    public class InputRequiredValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            // Unsubscribing here keeps the handler from recolouring an entry after the behavior
            // has been removed.
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            ((Entry)sender).BackgroundColor = !string.IsNullOrEmpty(args.NewTextValue) ? Color.Default : Color.Red;
        }
    }
}
