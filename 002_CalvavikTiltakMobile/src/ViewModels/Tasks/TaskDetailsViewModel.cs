/*
 * Shows one task assignment and saves the user's changes to it. The display properties fall back
 * to "-" when data is missing, while the editable ones write straight into the TaskActorDto.
 * Performed and NotApplicable are linked so that marking a task not applicable also marks it
 * performed, and HasAllRequirements demands a reason whenever it is not applicable. OnSave sends
 * the whole object to the server and closes the page only if the update succeeds.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;

using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels.Tasks
{
    public class TaskDetailsViewModel: BaseViewModel
    {
        private const string NO_DATA = "-";

        /// <summary>
        /// A non-zero RepeatInterval makes the task read-only. Unlike TaskName, this reads
        /// Task.Task without null checks, so both Task and Task.Task must be set.
        /// </summary>
        public bool IsReadOnly => Task.Task.RepeatInterval != 0;
        public bool IsNotReadOnly => !IsReadOnly;

        #region Fields

        private TaskActorDto _task;
        public TaskActorDto Task
        {
            get { return _task; }
            set
            {
                _task = value;
                // An empty property name refreshes every binding when the whole task is replaced.
                OnPropertyChanged(string.Empty);
            }
        }

        public string TaskName => Task?.TaskCollection?.TaskCollection ?? NO_DATA;
        public string TaskPartialName => Task?.Task?.Task ?? NO_DATA;

        public string Deadline
        {
            get
            {
                // Deadline is nullable; a missing deadline shows as "-".
                if (Task.Deadline != null)
                {
                    return DateTimeExtensions.ParseDateString((DateTime)Task.Deadline, true);
                }
                else
                {
                    return NO_DATA;
                }
            }
        }

        public string Description
        {
            get
            {
                var hasData = !string.IsNullOrEmpty(Task?.Task?.Description);
                return hasData ? Task.Task.Description : NO_DATA;
            }
        }

        public string Comment
        {
            get { return Task.Comment; }
            set
            {
                Task.Comment = value;
                OnPropertyChanged(nameof(Comment));
            }
        }

        public bool Performed
        {
            get { return Task.Performed; }
            set
            {
                // Clearing Performed also clears NotApplicable. That setter receives false and
                // does not call back here, so the two setters never loop.
                if(value == false)
                {
                    NotApplicable = false;
                }

                Task.Performed = value;
                OnPropertyChanged(nameof(Performed));
            }
        }

        public bool NotApplicable
        {
            get { return Task.NotApplicable; }
            set
            {
                // Setting NotApplicable to true also sets Performed to true. Performed only calls
                // back here when it receives false, so there is no recursion.
                if(value == true)
                {
                    Performed = value;
                }

                Task.NotApplicable = value;
                OnPropertyChanged(nameof(NotApplicable));
                // HasAllRequirements depends on this flag, so its binding is notified too.
                OnPropertyChanged(nameof(HasAllRequirements));
            }
        }

        public string NotApplicableReason
        {
            get { return Task.NotApplicableReason; }
            set
            {
                Task.NotApplicableReason = value;
                OnPropertyChanged(nameof(NotApplicableReason));
                OnPropertyChanged(nameof(HasAllRequirements));
            }
        }

        /// <summary>
        /// For example, not applicable with an empty reason gives false, while a reason "x" gives
        /// true. Whenever NotApplicable is false the result is true.
        /// </summary>
        public bool HasAllRequirements
        {
            get
            {
                var validated = true;

                // If not applicable, there must be a reason
                if(NotApplicable && string.IsNullOrEmpty(NotApplicableReason))
                {
                    validated = false;
                }

                return validated;
            }
        }

        public ICommand SaveCommand => new Command(OnSave);

        #endregion Fields

        #region Constructor

        public TaskDetailsViewModel(TaskActorDto task, INavigation nav): base(nav)
        {
            Task = task;
            PageTitle = Task?.Task?.Task ?? "Oppgave";
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Clears HasChanges.
        /// </summary>
        public void Initialize()
        {
            HasChanges = false;
        }

        /// <summary>
        /// Ignores calls made while a save is running. A new service is built for each save. On a
        /// false result or an exception, IsBusy is reset and the page stays open without any
        /// message.
        /// </summary>
        private async void OnSave()
        {
            if (IsBusy) return;

            var success = false;

            var service = new GenericRestService<TaskActorDto>(Navigation);
            try
            {
                IsBusy = true;
                success = await service.Update(Task.TaskActorId, Task);
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }

            // Close page if success
            if (success)
            {
                await Navigation.PopAsync();
            }
        }

        #endregion Methods
    }
}
