/*
 * An Image subclass with nothing of its own beyond an empty constructor.
 */
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Controls
{
    public class ImageCircle : Image
    {
        public ImageCircle()
        {
        }
    }
}
