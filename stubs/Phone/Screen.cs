// Stands in for the phone: shows the visible page as text (what a phone's screen would show)
// and numbers what a user can act on, as the phone's renderers would let them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;

namespace Calvavik.Tiltak.StandIn
{
    public sealed partial class Phone
    {
        /// <summary>Something on the screen a user can act on: its number, its text and what it does per verb.</summary>
        private sealed class Target
        {
            public int N;
            public string Text;
            public readonly Dictionary<string, Func<string, string>> Acts = new Dictionary<string, Func<string, string>>();
        }

        // One cell per ListView row, and one view per CollectionView item, as long as the item stays.
        private readonly ConditionalWeakTable<ListView, Dictionary<int, (object Item, Cell Cell)>> _cells =
            new ConditionalWeakTable<ListView, Dictionary<int, (object, Cell)>>();
        private readonly ConditionalWeakTable<ItemsView, Dictionary<int, (object Item, View View)>> _itemViews =
            new ConditionalWeakTable<ItemsView, Dictionary<int, (object, View)>>();

        private string Act(string verb, string rest)
        {
            if (_dialogs.Count > 0) return "a dialog is open: answer it first";
            var space = rest.IndexOf(' ');
            var number = space < 0 ? rest : rest.Substring(0, space);
            var arg = space < 0 ? "" : rest.Substring(space + 1);
            if (!int.TryParse(number, out var n)) return verb + " needs a number, e.g. " + verb + " 3";
            var target = _targets.FirstOrDefault(t => t.N == n);
            if (target == null) return "there is no [" + n + "] on the screen";
            if (!target.Acts.TryGetValue(verb, out var act))
                return "[" + n + "] can't " + verb + " (" + target.Text + "); it can " + string.Join(", ", target.Acts.Keys);
            return act(arg);
        }

        // ---- the screen ------------------------------------------------------------------

        private sealed class Painter
        {
            public readonly StringBuilder Out = new StringBuilder();
            public readonly List<Target> Targets = new List<Target>();
            public bool Busy;

            public Target Add(string text)
            {
                var t = new Target { N = Targets.Count + 1, Text = text };
                Targets.Add(t);
                return t;
            }

            public void Line(int depth, string text) => Out.Append(' ', 2 * depth).Append(text).Append('\n');
        }

        /// <summary>On the loop: the visible page as text; renumbers the targets.</summary>
        private string Render()
        {
            var painter = new Painter();
            var page = _shown ?? VisiblePage();
            if (page == null)
            {
                painter.Out.Append("(no page)\n");
            }
            else
            {
                painter.Out.Append("== ").Append(string.IsNullOrEmpty(page.Title) ? "(untitled)" : page.Title).Append(" ==\n");
                PaintToolbar(painter, page);
                painter.Busy = page.IsBusy;
                if (page is ContentPage content && content.Content != null) Paint(painter, content.Content, 0, null);
                else foreach (var child in ((IElementController)page).LogicalChildren) Paint(painter, child, 0, null);
                if (painter.Busy) painter.Out.Append("(busy)\n");
            }
            PaintDialog(painter);
            _targets = painter.Targets;
            return painter.Out.ToString();
        }

        private static void PaintToolbar(Painter painter, Page page)
        {
            var items = new List<ToolbarItem>();
            for (Element e = page; e != null; e = e.Parent)
                if (e is Page p) items.AddRange(p.ToolbarItems);
            if (items.Count == 0) return;
            var parts = new List<string>();
            // Primary and secondary items are listed together on one line; Android puts items with
            // Order Secondary in the overflow menu.
            foreach (var item in items)
            {
                var text = !string.IsNullOrEmpty(item.Text) ? item.Text
                    : !string.IsNullOrEmpty(item.Name) ? item.Name
                    : (item.IconImageSource as FileImageSource)?.File ?? "(icon)";
                if (!item.IsEnabled) text += " (disabled)";
                var t = painter.Add(text);
                var it = item;
                t.Acts["tap"] = _ => { ((IMenuItemController)it).Activate(); return null; };
                parts.Add("[" + t.N + "] " + text);
            }
            painter.Out.Append("toolbar: ").Append(string.Join("  ", parts)).Append('\n');
        }

        private void PaintDialog(Painter painter)
        {
            if (_dialogs.Count == 0) return;
            var d = _dialogs[_dialogs.Count - 1];
            if (d.Alert != null)
            {
                painter.Out.Append("-- alert: ").Append(d.Alert.Title).Append(" --\n");
                if (!string.IsNullOrEmpty(d.Alert.Message)) painter.Out.Append(d.Alert.Message).Append('\n');
                painter.Out.Append("answer: ").Append(string.Join(" | ", new[] { d.Alert.Accept, d.Alert.Cancel }.Where(b => b != null))).Append('\n');
            }
            else if (d.Sheet != null)
            {
                painter.Out.Append("-- choose: ").Append(d.Sheet.Title).Append(" --\n");
                painter.Out.Append("answer: ").Append(string.Join(" | ", SheetButtons(d.Sheet))).Append('\n');
            }
            else
            {
                var p = d.Prompt;
                painter.Out.Append("-- prompt: ").Append(p.Title).Append(" --\n");
                if (!string.IsNullOrEmpty(p.Message)) painter.Out.Append(p.Message).Append('\n');
                painter.Out.Append("answer: <text>").Append(p.Cancel != null ? " | " + p.Cancel : "")
                    .Append(string.IsNullOrEmpty(p.InitialValue) ? "" : "  (now: " + p.InitialValue + ")").Append('\n');
            }
            if (_dialogs.Count > 1) painter.Out.Append("(").Append(_dialogs.Count - 1).Append(" more dialog(s) behind)\n");
        }

        /// <summary>
        /// Paints one element. Inside a row or tappable group (<paramref name="texts"/> not null)
        /// plain texts go to the row's line; things a user can act on still get lines and numbers.
        /// </summary>
        private void Paint(Painter painter, Element element, int depth, List<string> texts)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            var view = element as View;

            // A view with a tap gesture is one target; its insides give its text.
            var tap = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (tap != null && !(element is Button))
            {
                var t = painter.Add("");
                var inner = new List<string>();
                var mark = painter.Out.Length;
                PaintPlain(painter, element, depth + 1, inner);
                t.Text = inner.Count > 0 ? string.Join(" | ", inner) : ImageName(element) ?? element.GetType().Name;
                painter.Out.Insert(mark, new string(' ', 2 * depth) + "[" + t.N + "] " + t.Text + Disabled(view) + "\n");
                texts?.Add(t.Text);
                t.Acts["tap"] = _ =>
                {
                    if (!view.IsEnabled) return "[" + t.N + "] is disabled";
                    // NumberOfTapsRequired is ignored: one tap command fires the recognizer even
                    // when it asks for a double tap, unlike a device.
                    tap.SendTapped(view);
                    return null;
                };
                return;
            }
            PaintPlain(painter, element, depth, texts);
        }

        private void PaintPlain(Painter painter, Element element, int depth, List<string> texts)
        {
            switch (element)
            {
                case Label label:
                {
                    var text = Glyphs(label.FormattedText != null ? label.FormattedText.ToString() : label.Text);
                    if (string.IsNullOrWhiteSpace(text)) return;
                    if (texts != null) texts.Add(text.Trim());
                    else painter.Line(depth, text.Trim());
                    return;
                }
                case Button button:
                {
                    var text = !string.IsNullOrEmpty(button.Text) ? Glyphs(button.Text) : ImageName(button) ?? "button";
                    var t = painter.Add(text);
                    t.Acts["tap"] = _ =>
                    {
                        if (!button.IsEnabled) return "[" + t.N + "] is disabled";
                        // Only Clicked is raised here; a device also raises Pressed and Released
                        // around it.
                        button.SendClicked();
                        return null;
                    };
                    painter.Line(depth, "[" + t.N + "] button: " + text + Disabled(button));
                    texts?.Add(text);
                    return;
                }
                case ImageButton imageButton:
                {
                    var text = ImageName(imageButton) ?? "image button";
                    var t = painter.Add(text);
                    t.Acts["tap"] = _ =>
                    {
                        if (!imageButton.IsEnabled) return "[" + t.N + "] is disabled";
                        imageButton.SendClicked();
                        return null;
                    };
                    painter.Line(depth, "[" + t.N + "] button: " + text + Disabled(imageButton));
                    return;
                }
                case SearchBar search:
                {
                    // IsEnabled is not checked before typing or searching, so a disabled search
                    // bar still takes text here, unlike on a device.
                    var t = painter.Add(Named("search", search.Placeholder) + search.Text);
                    t.Acts["type"] = text => { search.SetValueFromRenderer(SearchBar.TextProperty, text); return null; };
                    t.Acts["search"] = text =>
                    {
                        search.SetValueFromRenderer(SearchBar.TextProperty, text);
                        search.OnSearchButtonPressed();
                        return null;
                    };
                    painter.Line(depth, "[" + t.N + "] " + t.Text + Disabled(search));
                    return;
                }
                case Entry entry:
                {
                    var shown = entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text;
                    var t = painter.Add(Named("entry", entry.Placeholder) + shown);
                    // The whole text is set in one change and Completed is never sent, while a
                    // device changes the text key by key and sends Completed on the return key.
                    t.Acts["type"] = text => Type(entry, Entry.TextProperty, text, t.N);
                    painter.Line(depth, "[" + t.N + "] " + t.Text + Disabled(entry));
                    texts?.Add(shown ?? "");
                    return;
                }
                case Editor editor:
                {
                    var t = painter.Add(Named("editor", editor.Placeholder) + editor.Text);
                    t.Acts["type"] = text => Type(editor, Editor.TextProperty, text, t.N);
                    painter.Line(depth, "[" + t.N + "] " + t.Text + Disabled(editor));
                    texts?.Add(editor.Text ?? "");
                    return;
                }
                case Picker picker:
                {
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(none)";
                    var t = painter.Add(Named("picker", picker.Title) + selected);
                    t.Acts["pick"] = choice => Pick(picker, choice);
                    var choices = picker.Items.Take(12).Select((c, i) => i + " " + c).ToList();
                    if (picker.Items.Count > 12) choices.Add("... " + picker.Items.Count + " in all");
                    painter.Line(depth, "[" + t.N + "] " + t.Text + Disabled(picker) + "  {" + string.Join(" | ", choices) + "}");
                    texts?.Add(selected);
                    return;
                }
                case DatePicker datePicker:
                {
                    var shown = datePicker.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    // A date picker that may be empty (a NullableDate property) shows its placeholder while empty.
                    var nullable = datePicker.GetType().GetProperty("NullableDate");
                    if (nullable != null && nullable.GetValue(datePicker) == null)
                        shown = "(none) " + datePicker.GetType().GetProperty("PlaceHolder")?.GetValue(datePicker);
                    var t = painter.Add("date: " + shown.Trim());
                    t.Acts["date"] = text =>
                    {
                        if (!DateTime.TryParseExact(text.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                            return "date needs yyyy-mm-dd";
                        if (!datePicker.IsEnabled) return "[" + t.N + "] is disabled";
                        datePicker.SetValueFromRenderer(DatePicker.DateProperty, date);
                        return null;
                    };
                    painter.Line(depth, "[" + t.N + "] " + t.Text + Disabled(datePicker));
                    texts?.Add(shown);
                    return;
                }
                case TimePicker timePicker:
                {
                    var shown = timePicker.Time.ToString(@"hh\:mm");
                    var t = painter.Add("time: " + shown);
                    t.Acts["time"] = text =>
                    {
                        if (!TimeSpan.TryParseExact(text.Trim(), @"hh\:mm", CultureInfo.InvariantCulture, out var time))
                            return "time needs hh:mm";
                        if (!timePicker.IsEnabled) return "[" + t.N + "] is disabled";
                        timePicker.SetValueFromRenderer(TimePicker.TimeProperty, time);
                        return null;
                    };
                    painter.Line(depth, "[" + t.N + "] " + t.Text + Disabled(timePicker));
                    texts?.Add(shown);
                    return;
                }
                // Only stream sources are read. An image with a file or URI source falls to the
                // default case, shows nothing, and is never fetched.
                case Image image when image.Source is StreamImageSource source:
                {
                    // Loaded once per source, as a renderer loads an image.
                    var text = _loaded.GetValue(source, LoadedSize);
                    if (texts != null) texts.Add(text);
                    else painter.Line(depth, text);
                    return;
                }
                case Slider slider:
                    // A slider gets no number and no command, so it can't be moved here as it can
                    // on a device.
                    painter.Line(depth, "slider: " + slider.Value.ToString(CultureInfo.InvariantCulture));
                    return;
                case Switch toggle:
                {
                    var t = painter.Add("switch: " + (toggle.IsToggled ? "on" : "off"));
                    t.Acts["toggle"] = _ =>
                    {
                        if (!toggle.IsEnabled) return "[" + t.N + "] is disabled";
                        toggle.SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
                        return null;
                    };
                    painter.Line(depth, "[" + t.N + "] " + t.Text + Disabled(toggle));
                    return;
                }
                case CheckBox check:
                {
                    var t = painter.Add("checkbox: " + (check.IsChecked ? "on" : "off"));
                    t.Acts["toggle"] = _ =>
                    {
                        if (!check.IsEnabled) return "[" + t.N + "] is disabled";
                        check.SetValueFromRenderer(CheckBox.IsCheckedProperty, !check.IsChecked);
                        return null;
                    };
                    painter.Line(depth, "[" + t.N + "] " + t.Text + Disabled(check));
                    return;
                }
                case ActivityIndicator indicator:
                    if (indicator.IsRunning) painter.Busy = true;
                    return;
                case ListView list:
                    PaintList(painter, list, depth);
                    return;
                case ItemsView items:
                    PaintItems(painter, items, depth);
                    return;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                        Paint(painter, child, depth, texts);
                    return;
            }
        }

        private void PaintList(Painter painter, ListView list, int depth)
        {
            // A header that is not a View (a data object shown through HeaderTemplate) is not
            // painted; the same holds for the footer.
            if (list.Header is View header) Paint(painter, header, depth, null);
            var rows = list.TemplatedItems;
            var count = rows.Count;
            var t = painter.Add("list: " + count + " rows");
            // Only the last row gets ItemAppearing, and only on this command. On a device each row
            // raises it as it scrolls into view, and rows leaving view raise ItemDisappearing.
            t.Acts["scroll"] = _ =>
            {
                var n = list.TemplatedItems.Count;
                if (n > 0) list.SendCellAppearing(CellFor(list, n - 1));
                return null;
            };
            // Refreshing is shown but can't be started: there is no pull-to-refresh command.
            painter.Line(depth, "[" + t.N + "] " + t.Text + (list.IsRefreshing ? " (refreshing)" : ""));
            if (list.IsRefreshing) painter.Busy = true;
            // Every row's cell is made and painted, however long the list; on a device a ListView
            // makes cells only for the rows it shows.
            for (var i = 0; i < count; i++)
            {
                var cell = CellFor(list, i);
                var row = painter.Add("");
                var mark = painter.Out.Length;
                var texts = new List<string>();
                PaintCell(painter, cell, depth + 2, texts);
                row.Text = string.Join(" | ", texts.Where(x => !string.IsNullOrEmpty(x)));
                painter.Out.Insert(mark, new string(' ', 2 * (depth + 1)) + "[" + row.N + "] row: " + row.Text + "\n");
                var index = i;
                row.Acts["tap"] = _ =>
                {
                    if (!list.IsEnabled) return "the list is disabled";
                    list.NotifyRowTapped(index, CellFor(list, index));
                    return null;
                };
            }
            if (list.Footer is View footer) Paint(painter, footer, depth, null);
        }

        private void PaintCell(Painter painter, Cell cell, int depth, List<string> texts)
        {
            switch (cell)
            {
                case ViewCell viewCell when viewCell.View != null:
                    Paint(painter, viewCell.View, depth, texts);
                    break;
                case TextCell textCell:
                    texts.Add(textCell.Text);
                    texts.Add(textCell.Detail);
                    break;
                case SwitchCell switchCell:
                    texts.Add(switchCell.Text);
                    texts.Add(switchCell.On ? "on" : "off");
                    break;
                case EntryCell entryCell:
                    texts.Add(entryCell.Label);
                    texts.Add(entryCell.Text);
                    break;
            }
        }

        private Cell CellFor(ListView list, int index)
        {
            var cache = _cells.GetOrCreateValue(list);
            var proxy = ((ITemplatedItemsList<Cell>)list.TemplatedItems).ListProxy;
            var item = index < proxy.Count ? proxy[index] : null;
            if (cache.TryGetValue(index, out var kept) && Equals(kept.Item, item) && Equals(kept.Cell.BindingContext, item)) return kept.Cell;
            var cell = list.TemplatedItems[index];
            cache[index] = (item, cell);
            return cell;
        }

        private void PaintItems(Painter painter, ItemsView itemsView, int depth)
        {
            var items = (itemsView.ItemsSource ?? Array.Empty<object>()).Cast<object>().ToList();
            // EmptyView, Header, Footer and grouping are not painted, and
            // RemainingItemsThresholdReached is never raised, though a CollectionView on a device
            // shows them and raises it near the list's end.
            painter.Line(depth, "list: " + items.Count + " items");
            var cache = _itemViews.GetOrCreateValue(itemsView);
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                View view;
                if (cache.TryGetValue(i, out var kept) && Equals(kept.Item, item)) view = kept.View;
                else
                {
                    var template = itemsView.ItemTemplate is DataTemplateSelector selector
                        ? selector.SelectTemplate(item, itemsView)
                        : itemsView.ItemTemplate;
                    view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                    view.BindingContext = item;
                    cache[i] = (item, view);
                }
                var row = painter.Add("");
                var mark = painter.Out.Length;
                var texts = new List<string>();
                Paint(painter, view, depth + 2, texts);
                row.Text = string.Join(" | ", texts.Where(x => !string.IsNullOrEmpty(x)));
                painter.Out.Insert(mark, new string(' ', 2 * (depth + 1)) + "[" + row.N + "] row: " + row.Text + "\n");
                // Only Single mode can be tapped. Rows in Multiple mode reply that they can't be
                // selected, though a device toggles them in SelectedItems.
                if (itemsView is SelectableItemsView selectable && selectable.SelectionMode == SelectionMode.Single)
                    row.Acts["tap"] = _ => { selectable.SetValueFromRenderer(SelectableItemsView.SelectedItemProperty, item); return null; };
                else row.Acts["tap"] = _ => "these items can't be selected";
            }
        }

        private static string Type(InputView input, BindableProperty textProperty, string text, int n)
        {
            if (!input.IsEnabled || input.IsReadOnly) return "[" + n + "] is disabled";
            input.SetValueFromRenderer(textProperty, text);
            return null;
        }

        private static string Pick(Picker picker, string choice)
        {
            if (!picker.IsEnabled) return "the picker is disabled";
            choice = choice.Trim();
            var index = -1;
            if (int.TryParse(choice, out var i) && i >= 0 && i < picker.Items.Count) index = i;
            if (index < 0) index = picker.Items.IndexOf(picker.Items.FirstOrDefault(c => string.Equals(c, choice, StringComparison.OrdinalIgnoreCase)));
            if (index < 0) index = picker.Items.IndexOf(picker.Items.FirstOrDefault(c => c != null && c.IndexOf(choice, StringComparison.OrdinalIgnoreCase) >= 0));
            if (index < 0) return "no choice '" + choice + "' in the picker (" + string.Join(", ", picker.Items) + ")";
            picker.SetValueFromRenderer(Picker.SelectedIndexProperty, index);
            return null;
        }

        // The app draws icons with Font Awesome glyphs (Helpers.FontAwesomeIcon); the text screen names them.
        private static readonly Lazy<Dictionary<char, string>> GlyphNames = new Lazy<Dictionary<char, string>>(() =>
        {
            var names = new Dictionary<char, string>();
            foreach (var field in typeof(Calvavik.Tiltak.Mobile.Helpers.FontAwesomeIcon).GetFields(
                         System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                if (field.GetValue(null) is string glyph && glyph.Length == 1 && !names.ContainsKey(glyph[0]))
                    names[glyph[0]] = field.Name;
            return names;
        });

        private static string Glyphs(string text)
        {
            if (string.IsNullOrEmpty(text) || !text.Any(c => c >= '\uE000' && c <= '\uF8FF')) return text;
            var sb = new StringBuilder();
            foreach (var c in text)
                if (c >= '\uE000' && c <= '\uF8FF')
                    sb.Append('(').Append(GlyphNames.Value.TryGetValue(c, out var name) ? name : "icon " + ((int)c).ToString("x4")).Append(')');
                else sb.Append(c);
            return sb.ToString();
        }

        private static string Named(string kind, string name) =>
            string.IsNullOrEmpty(name) ? kind + ": " : kind + " \"" + name + "\": ";

        private static string Disabled(VisualElement v) => v.IsEnabled ? "" : " (disabled)";

        private readonly ConditionalWeakTable<StreamImageSource, string> _loaded = new ConditionalWeakTable<StreamImageSource, string>();

        private static string LoadedSize(StreamImageSource source)
        {
            using var stream = source.Stream(System.Threading.CancellationToken.None).GetAwaiter().GetResult();
            var bytes = new System.IO.MemoryStream();
            stream?.CopyTo(bytes);
            return "image: " + bytes.Length + " bytes";
        }

        private static string ImageName(Element element)
        {
            ImageSource source = null;
            if (element is Image image) source = image.Source;
            else if (element is ImageButton ib) source = ib.Source;
            else if (element is Button b) source = b.ImageSource;
            return (source as FileImageSource)?.File;
        }
    }
}
