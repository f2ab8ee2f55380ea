/*
 * Lets the user type or scan the API base URL and saves it only after the server answers. The
 * constructor prefills Url from Endpoints.API_BASE and hides the nav bar during initial setup. The
 * camera command pushes a QR scanner page; its result is written to Url on the main thread before
 * popping back. The save command checks the URL's form, asks AuthenticationService whether the API
 * is reachable, and on success stores the URL in ApplicationStore.Endpoint and runs the caller's
 * command. In every other case it shows an alert.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;

using Xamarin.Forms;

using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class SetupViewModel: BaseViewModel
    {
        private bool _showNavBar;
        public bool ShowNavBar
        {
            get { return _showNavBar; }
            set 
            { 
                _showNavBar = value;
                OnPropertyChanged(nameof(ShowNavBar));
            }
        }

        private bool _isInitialSetup;
        public bool IsInitialSetup
        {
            get { return _isInitialSetup; }
            set
            {
                _isInitialSetup = value;
                // ShowNavBar is derived from this only once, in the constructor; setting
                // IsInitialSetup later does not update it.
                OnPropertyChanged(nameof(IsInitialSetup));
            }
        }

        private string _url;
        public string Url
        {
            get { return _url; }
            set 
            { 
                _url = value;
                OnPropertyChanged(nameof(Url));
            }
        }

        /// <summary>
        /// Supplied by the caller; it is run only after a URL has been confirmed and stored.
        /// </summary>
        private ICommand _onSetupSavedCommand;

        /// <summary>
        /// A new Command, with a new scanner page, is built on every read of this property.
        /// </summary>
        public ICommand OnCameraButtonClickedCommand
        {
            get
            {
                return new Command(() =>
                    {
                        // Restricts scanning to QR codes.
                        var opts = new MobileBarcodeScanningOptions
                        {
                            PossibleFormats = new List<ZXing.BarcodeFormat>
                            {
                                ZXing.BarcodeFormat.QR_CODE
                            }
                        };

                        var scanPage = new ZXingScannerPage(opts)
                        {
                            Title = "Scan QR-kode"
                        };

                        scanPage.OnScanResult += (result) => 
                        {
                            // Scanning stops at the first result, so the same code does not
                            // trigger the handler again while the page closes.
                            scanPage.IsScanning = false;

                            // The bound Url and the navigation are updated through
                            // BeginInvokeOnMainThread instead of directly inside the scan
                            // callback.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                // A null result leaves Url empty, which ValidateUrl later rejects.
                                var resultUrl = result?.Text ?? string.Empty; // Must point to a valid url
                                Url = resultUrl;
                                Navigation.PopAsync();
                            });
                        };
                
                        Navigation.PushAsync(scanPage);
                    }
                );
            }
        }

        public ICommand OnSetupSavedCommand
        {
            get
            {
                return new Command(async () =>
                    {
                        // apiAvailable stays false if validation fails, if the check returns false
                        // or if it throws; each of these cases ends in the alert below.
                        bool apiAvailable = false;
                        if(ValidateUrl())
                        {
                            IsBusy = true;
                            try
                            {
                                apiAvailable = await new AuthenticationService().ApiIsAvailable(Url);

                                if (apiAvailable)
                                {
                                    // The endpoint is stored before the callback runs, so the
                                    // callback already sees the new value.
                                    ApplicationStore.Endpoint = Url;
                                    if (_onSetupSavedCommand != null) 
                                    {
                                         _onSetupSavedCommand.Execute(null);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Nothing to do here
                            }
                            finally
                            {
                                IsBusy = false;
                            }
                        }

                        if(!apiAvailable)
                        {
                            await Application.Current.MainPage.DisplayAlert("Api-endepunkt ugyldig", "Vennligst se over at endepunkt er korrekt utfylt.", "Ok");
                        }
                    }
                );
            }
        }

        public SetupViewModel(bool isInitialSetup, ICommand onSaveSuccessfulCommand, INavigation nav): base(nav)
        {
            PageTitle = "Konfigurasjon";
            IsInitialSetup = isInitialSetup;
            ShowNavBar = !IsInitialSetup;
            // When no base endpoint is configured, Url stays null and the field starts empty.
            var endpoint = Endpoints.API_BASE;
            if (!string.IsNullOrEmpty(endpoint))
            {
                Url = endpoint;
            }

            _onSetupSavedCommand = onSaveSuccessfulCommand;
        }

        private bool ValidateUrl()
        {
            bool hasContent = !string.IsNullOrEmpty(Url) && Url.Contains("/api");
            bool urlIsValid = Uri.TryCreate(Url, UriKind.Absolute, out Uri uriResult)
                && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
            return hasContent && urlIsValid;
        }
    }
}
