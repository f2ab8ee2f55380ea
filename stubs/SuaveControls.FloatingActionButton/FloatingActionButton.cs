// Stand-in for the SuaveControls.FloatingActionButton package (not served here): a plain Button
// whose ButtonColor is shown as its background colour.
using Xamarin.Forms;

namespace SuaveControls.Views
{
    public class FloatingActionButton : Button
    {
        public static readonly BindableProperty ButtonColorProperty = BindableProperty.Create(
            nameof(ButtonColor), typeof(Color), typeof(FloatingActionButton), Color.Accent,
            propertyChanged: (bindable, oldValue, newValue) =>
                ((FloatingActionButton)bindable).BackgroundColor = (Color)newValue);

        public Color ButtonColor
        {
            get => (Color)GetValue(ButtonColorProperty);
            set => SetValue(ButtonColorProperty, value);
        }
    }
}
