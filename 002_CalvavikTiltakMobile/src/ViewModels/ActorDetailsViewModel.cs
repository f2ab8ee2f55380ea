/*
 * Shows one actor's contact details as read-only display text, and can reload that actor from a
 * REST service with its picture included. The constructor takes the actor, the view flags, a
 * page-title prefix and an edit command supplied by the caller. Each display property reads the
 * current Model on every access. Because of this, replacing Model through its setter (which
 * LoadData does) refreshes every bound value at once. The tap commands hand the phone number or
 * email to the platform URI handler, and the edit command passes the actor back to the caller's
 * command.
 */
using System;
using System.Text;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.Views;
using Calvavik.Tiltak.Mobile.Helpers;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class ActorDetailsViewModel : BaseViewModel
    {
        #region private properties

        private readonly GenericRestService<ActorActor> _service;

        /// <summary>
        /// Used both as the text shown for an empty field and as the separator between the title
        /// prefix and the actor name.
        /// </summary>
        private const string PLACEHOLDER_TEXT = " - ";

        private ActorActor _model;

        private ICommand _editCommand;

        private bool _extendedView;

        #endregion

        #region properties

        public ActorActor Model
        {
            get => _model;
            set
            {
                _model = value;
                // An empty property name tells bindings, by INotifyPropertyChanged convention,
                // that every property may have changed, so all derived display values are re-read.
                OnPropertyChanged(string.Empty);
            }
        }


        /// <summary>
        /// Each read creates a new Command wrapping EditClicked; the command the caller supplied is
        /// what runs.
        /// </summary>
        public ICommand EditCommand => new Command(EditClicked);



        #region Commands

        public ICommand OnPhoneTapped => new Command(() =>
        {
            // An empty number does nothing, so no "tel:" URI is ever built without a number.
            if (string.IsNullOrEmpty(Model.Phone))
                return;

            Device.OpenUri(new Uri($"tel:{Model.Phone}"));
        });
        public ICommand OnMobileTapped => new Command(() =>
        {
            if (string.IsNullOrEmpty(Model.Mobile))
                return;

            Device.OpenUri(new Uri($"tel:{Model.Mobile}"));
        });
        public ICommand OnMailTapped => new Command(() =>
        {
            if (string.IsNullOrEmpty(Model.Email))
                return;

            Device.OpenUri(new Uri($"mailto:{Model.Email}"));
        });

        #endregion

        public string Name
        {
            get
            {
                StringBuilder name = new StringBuilder();
                // Joins both names with a space when both are present, otherwise uses whichever
                // exists: "Ola" and "" give "Ola", and "" and "Berg" give "Berg".
                if (!string.IsNullOrEmpty(Model.FirstName) && !string.IsNullOrEmpty(Model.LastName))
                    name.Append(Model.FirstName + " " + Model.LastName);
                else if (!string.IsNullOrEmpty(Model.FirstName))
                    name.Append(Model.FirstName);
                else
                    name.Append(Model.LastName);

                return name.ToString();
            }
        }

        public string FirstName
        {
            get
            {
                // The null-conditional lets this and the sibling getters show the placeholder even
                // before any Model is set.
                if (string.IsNullOrEmpty(Model?.FirstName))
                    return PLACEHOLDER_TEXT;

                return Model.FirstName;
            }
        }

        public string LastName
        {
            get
            {
                if (string.IsNullOrEmpty(Model?.LastName))
                    return PLACEHOLDER_TEXT;

                return Model.LastName;
            }
        }

        public string Mobile
        {
            get
            {
                if (string.IsNullOrEmpty(Model?.Mobile))
                    return PLACEHOLDER_TEXT;

                return Model.Mobile;
            }
        }

        public string Phone
        {
            get
            {
                if (string.IsNullOrEmpty(Model?.Phone))
                    return PLACEHOLDER_TEXT;

                return Model.Phone;
            }
        }

        public string Email
        {
            get
            {
                if (string.IsNullOrEmpty(Model?.Email))
                    return PLACEHOLDER_TEXT;

                return Model.Email;
            }
        }

        public string Comment
        {
            get
            {
                // Unlike the contact fields, an empty comment shows as nothing instead of the
                // placeholder.
                if (string.IsNullOrEmpty(Model?.Comment))
                    return string.Empty;

                return Model.Comment;
            }
        }

        public bool ExtendedView
        {
            get => _extendedView;
            set
            {
                _extendedView = value;
                OnPropertyChanged(nameof(ExtendedView));
            }
        }

        /// <summary>
        /// Address lines appear only in the extended view and only when they have text, so the
        /// simple view never shows them.
        /// </summary>
        public bool Address1Visible => ExtendedView && !string.IsNullOrEmpty(Model.Address1);

        public bool Address2Visible => ExtendedView && !string.IsNullOrEmpty(Model.Address2);

        public bool Address3Visible => ExtendedView && !string.IsNullOrEmpty(Model.Address3);

        public bool Address4Visible => ExtendedView && !string.IsNullOrEmpty(Model.Address4);

        public bool PostalPlaceVisible => ExtendedView && !string.IsNullOrEmpty(Model.PostalPlace);

        public bool PostalCodeVisible => ExtendedView && !string.IsNullOrEmpty(Model.PostalCode);

        public bool ShowPicture { get; }

        /// <summary>
        /// True when there is no picture data or the caller turned pictures off.
        /// </summary>
        public bool HidePicture => !HasPicture || !ShowPicture;

        /// <summary>
        /// Expects that a loaded ActorPicture carries a byte array; an empty array counts as no
        /// picture.
        /// </summary>
        public bool HasPicture => Model.ActorPicture != null && Model.ActorPicture.Picture.Any();

        public ImageSource Picture
        {
            get
            {
                if (HidePicture)
                    return null;

                // The factory builds a fresh MemoryStream over the same bytes each time the image
                // source asks for a stream.
                return ImageSource.FromStream(() => new MemoryStream(Model.ActorPicture.Picture));
            }
        }

        #endregion

        public ActorDetailsViewModel(ActorActor actor, bool extendedView, string pageTitlePrefix, bool showPicture, ICommand editCommand, INavigation nav) : base(nav)
        {
            _service = new GenericRestService<ActorActor>(nav);
            _model = actor;
            // With prefix "Kontakt" and name "Ola Berg" the title becomes "Kontakt - Ola Berg";
            // with no prefix it is just the name, and with neither it is empty.
            PageTitle = (!string.IsNullOrEmpty(pageTitlePrefix) ? pageTitlePrefix + PLACEHOLDER_TEXT : string.Empty) + (!string.IsNullOrEmpty(_model?.Name) ? _model.Name : string.Empty);
            ExtendedView = extendedView;
            ShowPicture = showPicture;
            _editCommand = editCommand;
        }

        #region private

        private void EditClicked()
        {
            // Hands the current Model to the caller's command, which may be null.
            _editCommand?.Execute(Model);
        }

        #endregion

        #region public

        /// <summary>
        /// Opens a separate page showing the actor's picture entity.
        /// </summary>
        public ICommand OnPictureTapped => new Command(async () => await Navigation.PushAsync(new ImagePage(this.Model.ActorPicture)));

        /// <summary>
        /// async void, so callers cannot await it; the IsBusy guard drops a second call made while
        /// a load is still running.
        /// </summary>
        public async void LoadData()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // Asks the service to include ActorPicture so that HasPicture and Picture have data
            // after the reload.
            var query = new Query().AddInclude(nameof(Model.ActorPicture));
            var model = await _service.Get(Model.ActorId, query);
            // A null result keeps the actor passed to the constructor on screen.
            if (model != null)
                Model = model;

            IsBusy = false;
        }

        #endregion
    }
}
