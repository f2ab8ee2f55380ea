// Stand-in for the Xamarin.Forms.Extended.InfiniteScrolling package (not served here): a ListView
// behavior that asks the ItemsSource for more items when its last item appears.
using System.Collections;

namespace Xamarin.Forms.Extended
{
    public class InfiniteScrollBehavior : Behavior<ListView>
    {
        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ItemAppearing += OnItemAppearing;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.ItemAppearing -= OnItemAppearing;
            base.OnDetachingFrom(bindable);
        }

        private async void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var source = (sender as ListView)?.ItemsSource;
            if (!(source is IList list) || list.Count == 0)
                return;
            if (!Equals(list[list.Count - 1], e.Item))
                return;
            if (source is IInfiniteScrollLoader loader && loader.CanLoadMore)
                await loader.LoadMoreAsync();
        }
    }
}
