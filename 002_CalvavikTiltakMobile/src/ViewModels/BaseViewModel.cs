using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    /// <summary>
    /// Base of the page view models: change notification, page title, busy state and the
    /// HasChanges flag that the edit pages ask about before going back.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// May be null; the view models take it from their page.
        /// </summary>
        protected INavigation Navigation { get; }

        public BaseViewModel(INavigation nav)
        {
            Navigation = nav;
        }

        private string _pageTitle;
        public virtual string PageTitle
        {
            get => _pageTitle;
            set
            {
                _pageTitle = value;
                OnPropertyChanged(nameof(PageTitle), true);
            }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy), true);
            }
        }

        /// <summary>
        /// Set by every property change unless the change says otherwise; the view models reset
        /// it after loading.
        /// </summary>
        public bool HasChanges { get; set; }

        private bool _hasData;
        public bool HasData
        {
            get => _hasData;
            set
            {
                _hasData = value;
                OnPropertyChanged(nameof(HasData), true);
            }
        }

        private bool _hasNoData;
        public bool HasNoData
        {
            get => _hasNoData;
            set
            {
                _hasNoData = value;
                OnPropertyChanged(nameof(HasNoData), true);
            }
        }

        public ICommand GoHome => new Command(async () => await Navigation.PopToRootAsync());

        /// <summary>
        /// An empty name refreshes every binding. True for doNotFlagChanges leaves HasChanges as
        /// it is.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null, bool doNotFlagChanges = false)
        {
            if (!doNotFlagChanges)
            {
                HasChanges = true;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
