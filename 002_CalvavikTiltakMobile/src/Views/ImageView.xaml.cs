/*
 * Holds one actor picture for binding and turns its byte array into an ImageSource on request, or
 * null when there is none.
 */
using System;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Views
{
    public class ImageViewModel : BaseViewModel
    {
        private ActorActorPicture _picture;
        public ActorActorPicture Picture
        {
            get => _picture; set
            {
                _picture = value;
                // An empty property name signals that every property changed, so bindings to
                // ImgSource reread it too.
                OnPropertyChanged(string.Empty, false);
            }
        }

        public ImageSource ImgSource
        {
            get
            {
                try
                {
                    // The lambda runs only when the image loads, so the null check below still
                    // guards it.
                    Func<System.IO.Stream> func = () => new System.IO.MemoryStream(Picture.Picture);

                    if (Picture != null)
                        return ImageSource.FromStream(func);
                }
                catch (Exception)
                { }

                return null;
            }
        }

        public ImageViewModel(ActorActorPicture pic, INavigation nav) : base(nav)
        {
            _picture = pic;
        }
    }
}
