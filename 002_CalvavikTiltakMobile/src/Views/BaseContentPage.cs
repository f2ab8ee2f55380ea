/*
 * Extends ContentPage with a public initialization flag, an optional back-button callback and a
 * bindable EnableBackButtonOverride switch.
 */
using System;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Views
{
    public class BaseContentPage : ContentPage
    {
        public bool IsInitialized;
        public Action CustomBackButtonAction { get; set; }

        /// <summary>
        /// Registered with default false and one-way binding, so the override stays off unless it
        /// is set or bound.
        /// </summary>
        public static readonly BindableProperty EnableBackButtonOverrideProperty = BindableProperty.Create(
            "EnableBackButtonOverride",
            typeof(bool),
            typeof(BaseContentPage),
            default(bool),
            validateValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public bool EnableBackButtonOverride
        {
            get => (bool)GetValue(EnableBackButtonOverrideProperty);
            set => SetValue(EnableBackButtonOverrideProperty, value);
        }
    }
}
