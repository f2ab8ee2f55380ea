/*
 * Shows the setup form and hands its view model a save command chosen by whether this is the first
 * setup, so saving either swaps in the login page or just goes back.
 */
using System;
using System.Windows.Input;
using Calvavik.Tiltak.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// ReSharper disable NotAccessedField.Local

namespace Calvavik.Tiltak.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetupPage : ContentPage
    {
        private readonly SetupViewModel _vm;
        private readonly bool _isInitial;

        /// <summary>
        /// Read once in the constructor, so _isInitial must be set before it.
        /// </summary>
        private ICommand OnSaveCommand => _isInitial ? new Command(OnInitialSave) : new Command(OnSave);

        public SetupPage(bool isInitialSetup)
        {
            InitializeComponent();
            _isInitial = isInitialSetup;
            BindingContext = _vm = new SetupViewModel(isInitialSetup, OnSaveCommand, Navigation);
        }

        public async void OnInitialSave()
        {
            // Placing login beneath this page, then popping, lands on login.
            Navigation.InsertPageBefore(new LoginPage(), this);
            await Navigation.PopAsync();
        }

        public async void OnSave()
        {
            await Navigation.PopAsync();
        }

    }
}
