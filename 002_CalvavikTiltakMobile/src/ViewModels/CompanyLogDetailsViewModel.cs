/*
 * Backs a page that shows and edits one interaction log entry for a company, either a new one or
 * one based on an existing entry. The constructor prepares Item and then starts four loads without
 * awaiting them: the full entry from the server, the externally placed actors, the log types and
 * the active users. Each load fills its collection, or replaces Item, when its result arrives. The
 * Selected* and DelegatedTo properties map values on Item to the matching instances in those
 * collections, so pickers can find them once the lists arrive. SaveItem first saves any follow-up
 * task, then creates or updates the entry itself and closes the page on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class CompanyLogDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Creates or updates the log entry in SaveItem, and fetches it with its related entities
        /// in LoadData.
        /// </summary>
        private readonly GenericRestService<ActorInteractionLog> _service;
        private readonly GenericRestService<ActorInteractionLogType> _logTypeService;

        private readonly ActorService _actorService;

        private readonly GenericRestService<AuthorizationUser> _userService;

        /// <summary>
        /// Starts empty so DelegatedTo can test it with Any before LoadUsers finishes.
        /// </summary>
        private ObservableCollection<AuthorizationUser> _users = new ObservableCollection<AuthorizationUser>();

        public CompanyLogDetailsViewModel(int companyId, ActorInteractionLog item, List<ActorActor> contacts, INavigation nav) : base(nav)
        {
            _service = new GenericRestService<ActorInteractionLog>(nav);
            _logTypeService = new GenericRestService<ActorInteractionLogType>(nav);
            _actorService = new ActorService(nav);
            _userService = new GenericRestService<AuthorizationUser>(nav);

            if (item != null)
            {
                // When the item is going to get passed to the NEW view, we have to clear the description.
                item.Description = null;
                Item = item;
            }
            else
            {
                Item = new ActorInteractionLog();
            }

            // Set on a passed entry too, so the entry always belongs to the company shown.
            // LoadData may later replace Item with the server's copy, which carries its own value.
            Item.CompanyId = companyId;

            SaveCommand = new Command(SaveItem);

            CompanyContacts = contacts;
            LogTypes = new ObservableCollection<ActorInteractionLogType>();
            ExternallyPlaced = new ObservableCollection<ActorActor>();

            if (item != null)
            {
                // The call returns at once. When the fetch completes, it replaces Item with the
                // server copy, which includes the log type, actors, contact and task.
                LoadData(item.InteractionLogId);
            }

            LoadExternallyPlacedActors(companyId);

            LoadLogTypes();
            LoadUsers();
        }

        public ActorInteractionLog Item
        {
            get => _item;
            set
            {
                _item = value;
                // An empty property name tells bindings that every property may have changed. This
                // refreshes all values derived from Item at once when LoadData swaps it.
                OnPropertyChanged("");
            }
        }

        public List<ActorActor> CompanyContacts
        {
            get => _companyContacts;
            set
            {
                _companyContacts = value;
                OnPropertyChanged("CompanyContacts");
            }
        }

        public ActorActor SelectedContact
        {
            // Looks the contact up by ActorId so the selection is the instance held in
            // CompanyContacts, not the object attached to Item.
            get => CompanyContacts.FirstOrDefault(e => e.ActorId == _item.Contact?.ActorId);
            set
            {
                // Keeps the navigation object and the foreign key in step, and a null value clears
                // both. ContactName is raised because it reads Item.Contact.
                _item.Contact = value;
                _item.ContactId = value?.ActorId;

                OnPropertyChanged("SelectedContact");
                OnPropertyChanged("ContactName");
            }
        }

        public ObservableCollection<ActorInteractionLogType> LogTypes
        {
            get => _logTypes;
            set
            {
                _logTypes = value;
                OnPropertyChanged("LogTypes");
            }
        }

        public ActorInteractionLogType SelectedLogType
        {
            // Null while no log type is set yet, as for a new entry.
            get => LogTypes.FirstOrDefault(e => e.InteractionLogTypeId == LogType?.InteractionLogTypeId);
            set
            {
                // Goes through LogType so Item gets both the object and its id. PageTitle is
                // raised because it shows the type name.
                LogType = value;

                OnPropertyChanged("SelectedLogType");
                OnPropertyChanged("PageTitle");
            }
        }

        public ObservableCollection<ActorActor> ExternallyPlaced
        {
            get => _externallyPlaced;
            set
            {
                _externallyPlaced = value;
                OnPropertyChanged("ExternallyPlaced");
            }
        }

        public ActorActor SelectedParticipant
        {
            // Same lookup by ActorId as for contacts, but against the externally placed actors.
            get => ExternallyPlaced.FirstOrDefault(e => e.ActorId == Participant?.ActorId);
            set
            {
                Participant = value;
                OnPropertyChanged(nameof(SelectedParticipant));
            }
        }

        public ObservableCollection<AuthorizationUser> Users
        {
            get => _users;
            set
            {
                _users = value;
                OnPropertyChanged("Users");
                // DelegatedTo switches from the task's own user to a lookup in this list once the
                // list has entries, so bindings must read it again.
                OnPropertyChanged("DelegatedTo");
            }
        }        
        
        public DateTime? ChangedDate
        {
            // Falls back to CreatedDate for an entry that has never been changed. It is null for a
            // new entry, which keeps the date out of PageTitle.
            get => _item?.ChangedDate ?? _item?.CreatedDate;
            set
            {
                _item.ChangedDate = value;
                OnPropertyChanged("ChangedDate");
            }
        }

        public DateTime PerformedDate
        {
            // An unset date, DateTime.MinValue, shows as the current time. Item keeps MinValue
            // until the setter is used.
            get => _item?.PerformedDate == null || _item.PerformedDate == DateTime.MinValue  ? DateTime.Now : _item.PerformedDate;
            set
            {
                _item.PerformedDate = value;
                OnPropertyChanged("PerformedDate");
            }
        }

        public ActorActor Participant
        {
            get => _item?.Participant;
            set
            {
                _item.Participant = value;
                _item.ParticipantId = value?.ActorId;

                OnPropertyChanged("Participant");
                OnPropertyChanged("ParticipantName");
            }
        }

        /// <summary>
        /// A dash stands for no participant, as in the other name properties.
        /// </summary>
        public string ParticipantName => Participant == null ? "-" : Participant.Name;

        public ActorInteractionLogType LogType
        {
            get => _item?.InteractionLogType;
            set
            {
                _item.InteractionLogType = value;
                // The value is dereferenced for its id, so only a non-null type can be set here.
                _item.InteractionLogTypeId = value.InteractionLogTypeId;

                OnPropertyChanged("LogType");
                OnPropertyChanged("SelectedLogType");
            }
        }

        public ActorActor PerformedByActor
        {
            get => _item?.PerformedByActor;
            set
            {
                _item.PerformedByActor = value;
                OnPropertyChanged("PerformedByActor");
            }
        }

        public string PerformedByActorName
        {
            get => PerformedByActor == null ? "-" : PerformedByActor.Name;
            set
            {
                // Renames the actor object on Item itself, so a PerformedByActor must exist to
                // write to.
                PerformedByActor.Name = value;
                OnPropertyChanged("PerformedByActorName");
            }
        }

        public string ContactName => _item?.Contact == null ? "-" : _item.Contact.Name;

        public DateTime? FollowUpDate
        {
            get => _item.FollowUpDate;
            set
            {
                _item.FollowUpDate = value;
                OnPropertyChanged("FollowUpDate");
                OnPropertyChanged("FollowUpDateString");
            }
        }

        /// <summary>
        /// Formatted by the ParseDateString extension, with a dash when no follow-up date is set.
        /// </summary>
        public string FollowUpDateString => FollowUpDate == null ? "-" : FollowUpDate.Value.ParseDateString();

        public AuthorizationUser DelegatedTo
        {
            get
            {
                // Before LoadUsers fills the list, the user attached to the loaded task is shown.
                // Afterwards the matching list instance is returned so a picker can select it, or
                // null if that user is not among the active users.
                if (!Users.Any())
                {
                    return Item?.ToDo?.User;
                }

                return Users.FirstOrDefault(e => Item?.ToDo?.UserId == e.UserId);
            }
            set
            {
                // The first delegation creates a task for the company, with no reminder and not
                // done. SaveItem later gives it a title and date and creates it on the server.
                if (Item.ToDo == null)
                {
                    Item.ToDo = new ToDoToDo()
                    {
                        ActorId = Item.CompanyId,
                        WantReminder = false,
                        Done = false
                    };
                }

                Item.ToDo.User = value;
                // The value must not be null, since its UserId is read.
                Item.ToDo.UserId = value.UserId;

                OnPropertyChanged("DelegatedTo");
                OnPropertyChanged("DelegatedToName");
            }
        }

        public string DelegatedToName => DelegatedTo == null ? "-" : DelegatedTo.Name;

        public string Description
        {
            get => _item?.Description;
            set
            {
                _item.Description = value;
                OnPropertyChanged("Description");
            }
        }

        public ICommand SaveCommand { get; private set; }
        public ICommand UpdateCommand { get; set; }


        /// <summary>
        /// Runs from SaveCommand. The IsBusy guard also blocks a save while LoadData is still
        /// running.
        /// </summary>
        private async void SaveItem()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                if (Item.ToDo != null)
                {
                    try
                    {
                        
                        string title = "Oppfølging hendelse: " + Item.Description;
                        // Caps the title at 95 characters. The prefix takes 21, so a 100-character
                        // description keeps only its first 74.
                        if (title.Length > 95) title = title.Substring(0, 95);
                        Item.ToDo.Title = title;

                        // An existing task is updated. A new one is created only when it has a
                        // user assigned, and it takes the follow-up date as its time.
                        if (Item.ToDo.ToDoId > 0)
                        {
                            await new GenericRestService<ToDoToDo>(Navigation).Update(Item.ToDo.ToDoId, Item.ToDo);
                        }
                        else if (Item.ToDo.UserId > 0)
                        {
                            Item.ToDo.ToDoDateTime = FollowUpDate;
                            var toDo = await new ToDoService(Navigation).Create(Item.ToDo);
                            if (toDo != null)
                            {
                                Item.ToDoId = toDo.ToDoId;
                                // A second save, after the entry's own save failed, then updates
                                // this task instead of creating another.
                                Item.ToDo.ToDoId = toDo.ToDoId;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Any exception from the task save is caught above, so the entry itself is still
                // saved.
                bool success = false;

                // A positive id updates the stored entry, and anything else creates a new one.
                if (Item.InteractionLogId > 0)
                {
                    success = await _service.Update(Item.InteractionLogId, Item);
                }
                else
                {
                    success = await _service.Create(Item);
                }

                if (success)
                {
                    // UpdateCommand is optional. When set, it runs before the page is popped; on a
                    // failed save the page stays open.
                    if (UpdateCommand != null)
                    {
                        UpdateCommand.Execute(null);
                    }

                    await Navigation.PopAsync();
                }
            }
            catch
                (Exception)
            {
                
            }
            finally
            {
                // Reset in finally so that an exception does not leave later saves and loads
                // blocked.
                IsBusy = false;
            }
        }


        public string FASAngleUpDownIcon
        {
            get
            {
                // The arrow points down while details are hidden and up while they are shown.
                if (DetailsVisible == false)
                {
                    return FontAwesomeIcon.FASAngleDown;
                }
                else
                {
                    return FontAwesomeIcon.FASAngleUp;
                }
            }
        }

        public bool DetailsVisible
        {
            get => _detailsVisible;
            set
            {
                _detailsVisible = value;
                OnPropertyChanged("DetailsVisible");
                OnPropertyChanged("FASAngleUpDownIcon");
            }
        }

        public ICommand ToggleDetails
        {
            // Each read builds a new command. It only flips DetailsVisible, whose setter raises
            // the icon change.
            get { return new Command(() => DetailsVisible = !DetailsVisible); }
        }

        public override string PageTitle
        {
            get
            {
                // Shows the type name, or "Ny" while no type is set. It is followed by the change
                // date as day/month/two-digit year when there is one.
                string newTitle = LogType?.InteractionLogType ?? "Ny";

                if (ChangedDate != null)
                {
                    newTitle += " - " + ChangedDate.Value.ToString("dd/MM/yy");
                }

                return newTitle;
            }
        }

        private List<ActorActor> _companyContacts;

        private ActorInteractionLog _item;

        private ObservableCollection<ActorInteractionLogType> _logTypes;
        private ObservableCollection<ActorActor> _externallyPlaced;
        private bool _detailsVisible;

        public async void LoadLogTypes()
        {
            // Fetches one page of up to 1000 types. The entries are added to the existing
            // collection, whose own change events update bound views.
            var logTypes = await _logTypeService.Get(new ListPaginationMetadata() { PageSize = 1000 });

            if (logTypes?.Count > 0)
            {
                logTypes.ForEach(e =>
                {
                    LogTypes.Add(e);
                });
            }
        }

        public async void LoadExternallyPlacedActors(int companyId)
        {
            // Same pattern for the actors that can be picked as participant.
            var contacts = await _actorService.GetExternallyPlacedActorsForActor(companyId);

            if (contacts?.Count > 0)
            {
                contacts.ForEach(e =>
                {
                    ExternallyPlaced.Add(e);
                });
            }
        }

        public async void LoadUsers()
        {
            try
            {
                // Fetches only users whose Suspended flag is false, sorted by name. The list is
                // replaced through the setter so DelegatedTo is read again, and a failed request
                // leaves the list empty.
                var users = await _userService.Get(new ListPaginationMetadata() { PageSize = 1000 }, new Query().AddWhere("Suspended", false));

                if (users?.Count > 0)
                {
                    Users = new ObservableCollection<AuthorizationUser>(users.OrderBy(e => e.Name));
                }
            }
            catch (Exception)
            {

            }
        }

        public async void LoadData(int id)
        {
            // Shares IsBusy with SaveItem, so neither can start while the other runs.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                var query = new Query();

                // Includes every related entity the name properties and pickers read, including
                // the task's user for DelegatedTo.
                query.AddInclude(new List<string>() { "InteractionLogType", "PerformedByActor", "Participant", "Contact", "ToDo", "ToDo.User" });

                var serverItem = await _service.Get(id, query);

                // A null result keeps the Item prepared in the constructor.
                if (serverItem != null)
                {
                    Item = serverItem;
                }
            }
            catch
                (Exception)
            {

            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
