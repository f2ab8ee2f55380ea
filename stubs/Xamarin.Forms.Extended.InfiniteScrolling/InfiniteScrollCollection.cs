// Stand-in for the Xamarin.Forms.Extended.InfiniteScrolling package (not served here): an
// ObservableCollection that pages in more items through OnLoadMore.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.Extended
{
    /// <summary>Lets InfiniteScrollBehavior load more without knowing the item type.</summary>
    public interface IInfiniteScrollLoader
    {
        bool CanLoadMore { get; }
        Task LoadMoreAsync();
    }

    public class InfiniteScrollCollection<T> : ObservableCollection<T>, IInfiniteScrollLoader
    {
        public InfiniteScrollCollection()
        {
        }

        public InfiniteScrollCollection(IEnumerable<T> items) : base(items)
        {
        }

        /// <summary>Returns the next items; none (or null) means there is nothing more.</summary>
        public Func<Task<IEnumerable<T>>> OnLoadMore { get; set; }

        public bool CanLoadMore { get; private set; } = true;

        public bool IsLoadingMore { get; private set; }

        /// <summary>Runs OnLoadMore and appends its items. A call during a running load does nothing.</summary>
        public async Task LoadMoreAsync()
        {
            if (IsLoadingMore || !CanLoadMore || OnLoadMore == null)
                return;

            IsLoadingMore = true;
            try
            {
                var items = (await OnLoadMore())?.ToList();
                if (items == null || items.Count == 0)
                    CanLoadMore = false;
                else
                    AddRange(items);
            }
            finally
            {
                IsLoadingMore = false;
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
                return;
            foreach (var item in items.ToList())
                Add(item);
        }
    }
}
