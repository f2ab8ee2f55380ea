/*
 * Shows one actor picture on a compiled XAML page whose bindings read from an ImageViewModel built
 * from that picture.
 */
using Calvavik.Tiltak.Entities.Entities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImagePage : ContentPage
    {
        readonly ImageViewModel _vm;

        public ImagePage(ActorActorPicture pic)
        {
            InitializeComponent();
            // The same view model goes into _vm and the binding context, and it receives this
            // page's own Navigation.
            BindingContext = _vm = new ImageViewModel(pic, this.Navigation);

        }
    }
}
