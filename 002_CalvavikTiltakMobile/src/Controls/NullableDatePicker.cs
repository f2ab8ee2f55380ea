using System;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Controls
{
    /// <summary>
    /// A DatePicker whose date may be empty: NullableDate follows the picked date, and a set
    /// NullableDate is shown as the picked date. PlaceHolder is the text for no date.
    /// </summary>
    public class NullableDatePicker : DatePicker
    {
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create(
            nameof(NullableDate), typeof(DateTime?), typeof(NullableDatePicker), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                if (newValue is DateTime date)
                {
                    ((NullableDatePicker)bindable).Date = date;
                }
            });

        public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(
            nameof(PlaceHolder), typeof(string), typeof(NullableDatePicker), string.Empty);

        public DateTime? NullableDate
        {
            get => (DateTime?)GetValue(NullableDateProperty);
            set => SetValue(NullableDateProperty, value);
        }

        public string PlaceHolder
        {
            get => (string)GetValue(PlaceHolderProperty);
            set => SetValue(PlaceHolderProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == DateProperty.PropertyName)
            {
                NullableDate = Date;
            }
        }
    }
}
