/*
 * Backs a form for creating or editing one actor, including an optional camera photo, and saves it
 * through a REST service as an ActorDto. The constructor chooses edit mode when an actor is given;
 * otherwise it builds a new actor with defaults from the arguments. Field properties write
 * straight into Model, so Model is always the form state. In the extended view the form has two
 * tabs stepped with the next button, and the save button only appears on the last tab there. The
 * camera command stores the photo for display in Picture and as bytes in PictureFile. Saving
 * validates the name fields, copies changed picture bytes into Model, and sends a create or an
 * update. On success it runs the caller's change command and closes the page.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Windows.Input;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Mobile.Helpers;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class ActorEditViewModel : BaseViewModel
    {
        #region private properties
        private readonly GenericRestService<ActorDto> _service;
        /// <summary>
        /// Primary is 1 and Address is 2; OnNextButtonClicked relies on this order and spacing to
        /// step forward.
        /// </summary>
        public enum TabName { Primary = 1, Address = 2 }
        private const string IMG_FILE_EXT = ".jpg";

        /// <summary>
        /// Set only by the constructor when an existing actor is passed; it picks the save action
        /// and the title.
        /// </summary>
        public bool IsEditMode = false;

        private ActorActor _model;

        private bool _isExtendedView;

        private TabName _currentTab = TabName.Primary;

        #endregion

        #region properties

        public ActorActor Model
        {
            get => _model;
            set
            {
                _model = value;
                OnPropertyChanged();
            }
        }

        public string FirstName
        {
            get
            {
                // The getter writes an empty string back into Model when the field is null or
                // empty, so merely binding the form turns null fields into "" before saving; the
                // other field getters do the same.
                if (string.IsNullOrEmpty(Model.FirstName)) Model.FirstName = string.Empty;
                return Model.FirstName;
            }
            set
            {
                // Writes into the shared Model directly; there is no separate copy to discard if
                // the user leaves without saving.
                Model.FirstName = value;
                OnPropertyChanged();
            }
        }

        public string LastName
        {
            get
            {
                if (string.IsNullOrEmpty(Model.LastName)) Model.LastName = string.Empty;
                return Model.LastName;
            }
            set
            {
                Model.LastName = value;
                OnPropertyChanged();
            }
        }

        public string Mobile
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Mobile)) Model.Mobile = string.Empty;
                return Model.Mobile;
            }
            set
            {
                Model.Mobile = value;
                OnPropertyChanged();
            }
        }

        public string Phone
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Phone)) Model.Phone = string.Empty;
                return Model.Phone;
            }
            set
            {
                Model.Phone = value;
                OnPropertyChanged();
            }
        }

        public string Email
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Email)) Model.Email = string.Empty;
                return Model.Email;
            }
            set
            {
                Model.Email = value;
                OnPropertyChanged();
            }
        }


        public string Comment
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Comment)) Model.Comment = string.Empty;
                return Model.Comment;
            }
            set
            {
                Model.Comment = value;
                OnPropertyChanged();
            }
        }

        public bool IsExtendedView
        {
            get => _isExtendedView;
            set
            {
                _isExtendedView = value;
                OnPropertyChanged();
                // IsSimpleView is derived from this flag, so its change is raised here too.
                OnPropertyChanged(nameof(IsSimpleView));
            }
        }

        public bool IsSimpleView => !IsExtendedView;

        public TabName CurrentTab
        {
            get => _currentTab;
            set
            {
                _currentTab = value;
                // The visibility properties derive from the tab, so their changes are raised with
                // it.
                OnPropertyChanged();
                OnPropertyChanged(nameof(PrimaryVisible));
                OnPropertyChanged(nameof(AddressVisible));
                OnPropertyChanged(nameof(SaveButtonIsVisible));
            }
        }

        public bool PrimaryVisible => CurrentTab == TabName.Primary;

        public bool AddressVisible => CurrentTab == TabName.Address;

        /// <summary>
        /// In the simple view the form has no tabs, so saving is always offered; in the extended
        /// view it is offered only on the Address tab.
        /// </summary>
        public bool SaveButtonIsVisible => IsSimpleView || CurrentTab == TabName.Address;

        /// <summary>
        /// Caches a successful camera initialization; after a false result, the next tap tries
        /// again.
        /// </summary>
        private bool _cameraInitialized { get; set; }

        public bool PictureHasChanges { get; set; }

        private bool _showPicture { get; set; }

        public bool ShowPicture
        {
            get => _showPicture;
            set
            {
                _showPicture = value;
                OnPropertyChanged();
            }
        }

        public bool HasPictureAndIsVisible => Picture != null && ShowPicture;

        public bool UsePlaceholderPicture => !HasPictureAndIsVisible;

        private ImageSource _picture { get; set; }

        public ImageSource Picture
        {
            get
            {
                // Built lazily from the model's bytes on first read and cached in the backing
                // field, so this path does not set PictureHasChanges.
                if (_picture == null)
                    _picture = Model?.ActorPicture != null && Model.ActorPicture.Picture.Any() ? 
                        ImageSource.FromStream(() => new MemoryStream(Model.ActorPicture.Picture)) : null;

                return _picture;
            }
            set
            {
                _picture = value;
                // Only assignments through this setter mark the picture as changed, and the save
                // methods check that mark before copying PictureFile into Model.
                PictureHasChanges = true;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasPictureAndIsVisible));
                OnPropertyChanged(nameof(UsePlaceholderPicture));
            }
        }
        /// <summary>
        /// Holds the raw bytes of the last photo taken; SetModelPicture copies them into the model.
        /// </summary>
        private byte[] PictureFile { get; set; }

        #endregion

        public ActorEditViewModel(ActorActor actor, int? systemActorType, int? contactForActor, bool extendedView, bool showPicture, ICommand onChangeCommand, INavigation nav) : base(nav)
        {
            _service = new GenericRestService<ActorDto>(nav);

            if (actor != null)
            {
                IsEditMode = true;
                Model = actor;
            }
            else
                Model = new ActorActor
                {
                    SystemActorTypeId = systemActorType ?? 5,
                    ContactForActorId = contactForActor
                };

            // Must follow the IsEditMode and Model assignments above, because the title depends on
            // both.
            PageTitle = GetPageTitle();
            IsExtendedView = extendedView;
            ShowPicture = showPicture;
            OnChangeCommand = onChangeCommand;
        }

        public void Initialize()
        {
            // Clears the change flag kept by the base view model.
            HasChanges = false;
        }

        #region get/set

        public ICommand SaveCommand
        {
            get
            {
                // A new command is created on each read, bound to update or create according to
                // the mode fixed in the constructor.
                if (IsEditMode)
                    return new Command(UpdateActor);

                return new Command(CreateActor);
            }
        }

        public ICommand OnNextButtonClicked => new Command(() =>
        {
            // Moves Primary (1) to Address (2) and then stops, since Address is the last tab.
            if (CurrentTab < TabName.Address)
                CurrentTab = CurrentTab + 1;
        });

        public ICommand OnChangeCommand { get; set; }

        public ICommand OnCameraClickedCommand => new Command(async () =>
        {
            var cameraUnavailable = false;

            try
            {
                // Initialization runs until it succeeds once; any exception here or a device
                // without camera or photo support leads to the alert below.
                if (!this._cameraInitialized)
                    this._cameraInitialized = await CrossMedia.Current.Initialize();

                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    cameraUnavailable = true;
            }
            catch (Exception)
            {
                cameraUnavailable = true;
            }

            if (cameraUnavailable)
            {
                await Application.Current.MainPage.DisplayAlert("Ingen tilgang til kamera", "Kan ikke endre bilde grunnet manglende tilgang til kamera", "OK");
                return;
            }

            // Quality 60, a small photo size and cropping keep the uploaded image small.
            var photoOptions = new StoreCameraMediaOptions()
            {
                CompressionQuality = 60,
                PhotoSize = PhotoSize.Small,
                AllowCropping = true
            };
            var fileResult = await CrossMedia.Current.TakePhotoAsync(photoOptions);
            // A null result means no photo was taken, and the current picture stays as it is.
            if (fileResult == null)
                return;

            // Picture is set before the bytes are read, and the setter marks PictureHasChanges. If
            // the converted array is empty, PictureFile keeps its previous value.
            Picture = ImageSource.FromStream(() => fileResult.GetStream());
            var newPictureArray = ConvertToByteArray(fileResult);
            if (newPictureArray.Any())
                PictureFile = newPictureArray;
        });

        #endregion

        #region public

        public async void CreateActor()
        {
            // The IsBusy guard stops a double tap from sending two create requests.
            if (IsBusy)
                return;

            IsBusy = true;
            var success = false;
            try
            {
                // Validates the FirstName and LastName properties of this view model; any error
                // shows an alert and sends nothing.
                var errors = FieldValidator.ValidateInputs(this, GetValidationFields());
                if (!errors.Any())
                {
                    // Picture bytes are copied into Model before the DTO is built so that the DTO
                    // carries them.
                    if (PictureHasChanges)
                        SetModelPicture();

                    var dto = new ActorDto(this.Model);
                    success = await _service.Create(dto);
                }
                else
                    DisplayErrorAlert(errors);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Only a successful save notifies the caller and pops the page; IsBusy is reset in
                // every case.
                if (success)
                {
                    if (OnChangeCommand != null)
                        OnChangeCommand.Execute(null);

                    await Navigation.PopAsync();
                }

                IsBusy = false;
            }
        }

        public async void UpdateActor()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            var success = false;
            try
            {
                var errors = FieldValidator.ValidateInputs(this, GetValidationFields());
                if (!errors.Any())
                {
                    if (PictureHasChanges)
                        SetModelPicture();

                    var dto = new ActorDto(Model);
                    // Updates address the existing record by the model's ActorId.
                    success = await _service.Update(Model.ActorId, dto);
                }
                else
                    DisplayErrorAlert(errors);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (success)
                { 
                    if (OnChangeCommand != null)
                        OnChangeCommand.Execute(null);

                    await Navigation.PopAsync();
                }

                IsBusy = false;
            }
        }

        #endregion

        #region private

        private string GetPageTitle()
        {
            if (IsEditMode)
                return $"Endre{(!string.IsNullOrEmpty(Model?.Name) ? " - " + Model.Name : "")}";

            return "Ny";
        }

        private List<ValidationField> GetValidationFields()
        {
            // Each entry pairs a property name, read from this view model by the validator, with a
            // display label and a rule.
            return new List<ValidationField>
            {
                new ValidationField(nameof(FirstName), "fornavn", ValidationField.ValidationType.NotNullOrEmptyString),
                new ValidationField(nameof(LastName), "etternavn", ValidationField.ValidationType.NotNullOrEmptyString)
            };
        }

        private async void DisplayErrorAlert(List<string> errors)
        {
            // The early return also keeps the trailing-comma trim below from cutting the colon off
            // a message that has no entries.
            if (!errors.Any())
                return;

            var sb = new StringBuilder("Feil i felter:");
            errors.ForEach(e => { sb.Append($" {e},"); });
            var msg = sb.ToString();
            // Drops the trailing comma: errors "a" and "b" give "Feil i felter: a, b" as the final
            // message.
            msg = msg.Substring(0, msg.Length - 1);
            await Application.Current.MainPage.DisplayAlert("Feil i utfylling", msg, "Ok");
        }

        private byte[] ConvertToByteArray(MediaFile file)
        {
            byte[] imageAsBytes = null;
            using (var memoryStream = new MemoryStream())
            {
                // Copies the whole photo stream into memory and disposes the file stream right
                // after.
                using (var stream = file.GetStream()) stream.CopyTo(memoryStream);
                imageAsBytes = memoryStream.ToArray();
            }
            return imageAsBytes;
        }

        private void SetModelPicture()
        {
            // A new picture entity gets the fixed ".jpg" extension and a creation time only the
            // first time; later photos reuse the entity.
            if (Model.ActorPicture == null)
                Model.ActorPicture = new ActorActorPicture
                {
                    FileExtension = IMG_FILE_EXT,
                    CreatedDate = DateTime.Now
                };

            // Always overwrites the bytes and the change time.
            Model.ActorPicture.Picture = PictureFile;
            Model.ActorPicture.ChangedDate = DateTime.Now;
        }

        #endregion
    }
}
