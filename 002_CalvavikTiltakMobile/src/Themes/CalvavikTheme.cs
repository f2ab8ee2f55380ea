/*
 * Resource dictionary that registers the app's named colours and four Font Awesome styles under
 * string keys, so pages can look them up by those keys. The constructor adds every entry once.
 * FontStyle builds a Style targeting Label or Button with a single setter for the font family.
 */
using Xamarin.Forms;

namespace CalvavikTheme.CSharp
{
    /// <summary>
    /// The Calvavik colours and the Font Awesome label and button styles, merged into the
    /// application resources (App.xaml).
    /// </summary>
    public class CalvavikTheme : ResourceDictionary
    {
        public CalvavikTheme()
        {
            // ResourceDictionary.Add throws on a key that is already present, so each key may
            // appear only once here.
            Add("CalvavikPrimary1", Color.FromHex("#00A1DE"));
            Add("CalvavikPrimary3", Color.FromHex("#00547A"));
            Add("CalvavikPrimary5", Color.FromHex("#7FD0EE"));
            Add("ButtonText", Color.White);
            Add("ErrorText", Color.FromHex("#FD2828"));
            Add("Text", Color.FromHex("#333333"));
            Add("FabColor", Color.FromHex("#00A1DE"));
            Add("FASLabel", FontStyle<Label>(Label.FontFamilyProperty, "FontAwesomeSolid"));
            Add("FARLabel", FontStyle<Label>(Label.FontFamilyProperty, "FontAwesomeRegular"));
            Add("FASButton", FontStyle<Button>(Button.FontFamilyProperty, "FontAwesomeSolid"));
            Add("FARButton", FontStyle<Button>(Button.FontFamilyProperty, "FontAwesomeRegular"));
        }

        /// <summary>
        /// The bindable property is passed in because Label and Button each declare their own
        /// FontFamilyProperty.
        /// </summary>
        private static Style FontStyle<T>(BindableProperty fontFamily, string family)
        {
            return new Style(typeof(T)) { Setters = { new Setter { Property = fontFamily, Value = family } } };
        }
    }
}
