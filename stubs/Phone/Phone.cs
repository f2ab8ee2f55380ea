// Stands in for the phone: starts the app on the phone's UI loop, does the renderer's part
// (visible page, IsPlatformEnabled, Appearing/Disappearing, dialogs, back key) and turns
// typed commands into the calls a phone's renderers make. In-process API for the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvavik.Tiltak.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Calvavik.Tiltak.StandIn
{
    /// <summary>
    /// The phone with the app on it. <c>Phone.Start()</c> starts a fresh app (the platform is set up
    /// once per process); <c>Do("tap 3")</c> runs one command and returns the screen after it.
    /// </summary>
    public sealed partial class Phone : IDisposable
    {
        private static readonly object StartLock = new object();
        private static PhoneLoop _loop;
        private static Phone _current;
        private static readonly object DialogSubscriber = new object();
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<NavigationPage, object> NavigationHooked =
            new System.Runtime.CompilerServices.ConditionalWeakTable<NavigationPage, object>();

        private readonly object _logLock = new object();
        private readonly List<string> _pendingLog = new List<string>();
        private readonly List<Dialog> _dialogs = new List<Dialog>();
        private Application _app;
        private Page _shown;
        private List<Target> _targets = new List<Target>();

        /// <summary>The screen as last shown.</summary>
        public string Screen { get; private set; } = "";

        /// <summary>Everything the app threw into the loop (async void handlers) or a command threw.</summary>
        public List<string> Errors { get; } = new List<string>();

        /// <summary>True once the app has closed (back on the last page, quit).</summary>
        public bool Closed { get; private set; }

        private Phone() { }

        /// <summary>Sets up the phone platform (once per process) and starts a new App on it.</summary>
        public static Phone Start()
        {
            lock (StartLock)
            {
                if (_loop == null) SetUpPlatform();
                if (_current != null) _current.Closed = true;
                var phone = new Phone();
                _current = phone;
                try
                {
                    _loop.Invoke(() =>
                    {
                        var app = new Calvavik.Tiltak.Mobile.App();
                        phone._app = app;
                        app.SendStart();
                    });
                }
                catch (Exception e)
                {
                    phone.Closed = true;
                    throw new InvalidOperationException("The app failed to start: " + e, e);
                }
                phone.Settle();
                phone.Screen = phone.TakeLog() + _loop.Invoke(phone.Render);
                return phone;
            }
        }

        private static void SetUpPlatform()
        {
            HttpWatch.Start();
            _loop = new PhoneLoop();
            _loop.OnError = e => _current?.Report(e);
            _loop.Invoke(() =>
            {
                // The app quitting itself closes the phone without SendSleep, so its OnSleep never
                // runs, while finishing an Android activity pauses it and sends OnSleep first.
                Device.PlatformServices = new PhonePlatformServices(_loop, s => _current?.Log(s), () => _current?.CloseApp(false));
                Device.Info = new PhoneDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
                MessagingCenter.Subscribe<Page, AlertArguments>(DialogSubscriber, Page.AlertSignalName,
                    (page, args) => _current?.Open(new Dialog { Page = page, Alert = args }));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(DialogSubscriber, Page.ActionSheetSignalName,
                    (page, args) => _current?.Open(new Dialog { Page = page, Sheet = args }));
                MessagingCenter.Subscribe<Page, PromptArguments>(DialogSubscriber, Page.PromptSignalName,
                    (page, args) => _current?.Open(new Dialog { Page = page, Prompt = args }));
            });
        }

        /// <summary>Runs one command and returns what it printed: the screen, or a one-line error.</summary>
        public string Do(string command)
        {
            if (Closed) return "(the app has closed)";
            var line = (command ?? "").Trim();
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            string error;
            switch (verb)
            {
                case "":
                case "screen":
                    error = null;
                    break;
                case "quit":
                    Quit();
                    return "(quit)";
                case "wait":
                    if (!int.TryParse(rest, out var ms) || ms < 0) return "error: wait needs milliseconds, e.g. wait 500";
                    Thread.Sleep(ms);
                    error = null;
                    break;
                case "back":
                    error = OnLoop(Back);
                    break;
                case "answer":
                    error = OnLoop(() => Answer(rest));
                    break;
                case "tap":
                case "type":
                case "pick":
                case "date":
                case "time":
                case "toggle":
                case "search":
                case "scroll":
                    error = OnLoop(() => Act(verb, rest));
                    break;
                default:
                    return "error: unknown command '" + verb + "' (tap n, type n text, pick n choice, date n yyyy-mm-dd, time n hh:mm, toggle n, search n text, scroll n, answer text, back, wait ms, screen, quit)";
            }
            if (error != null) return "error: " + error;
            Settle();
            if (Closed) return TakeLog() + "(the app has closed)";
            Screen = _loop.Invoke(Render);
            // A page still busy is waiting on work the loop can't see (a first request, a delay): give it time.
            for (var waited = 0; Screen.Contains("\n(busy)\n") && !Screen.Contains("\n-- ") && waited < 5000 && !Closed; waited += 100)
            {
                Thread.Sleep(100);
                Settle();
                if (!Closed) Screen = _loop.Invoke(Render);
            }
            if (Closed) return TakeLog() + "(the app has closed)";
            return TakeLog() + Screen;
        }

        /// <summary>Runs a user action on the loop; what it throws goes to the log, as a crash would.</summary>
        private string OnLoop(Func<string> action) => _loop.Invoke(() =>
        {
            try { return action(); }
            catch (Exception e) { Report(e); return null; }
        });

        /// <summary>The number [n] of the first thing on the screen whose text contains <paramref name="text"/>.</summary>
        public int Find(string text)
        {
            var hit = _targets.FirstOrDefault(t => t.Text.Contains(text, StringComparison.Ordinal))
                      ?? _targets.FirstOrDefault(t => t.Text.Contains(text, StringComparison.OrdinalIgnoreCase));
            if (hit == null) throw new InvalidOperationException("Nothing on the screen shows '" + text + "'. Screen:\n" + Screen);
            return hit.N;
        }

        /// <summary>Leaves the app: it gets no more commands.</summary>
        public void Quit()
        {
            if (Closed) return;
            Closed = true;
        }

        public void Dispose() => Quit();

        // ---- renderer duties -------------------------------------------------------------

        /// <summary>Waits for the loop to go idle, doing the renderer's part each time, until the shown page holds still.</summary>
        private void Settle()
        {
            for (var i = 0; i < 20; i++)
            {
                _loop.WaitIdle();
                if (Closed || !_loop.Invoke(UpdateShownPage)) return;
            }
        }

        private Page VisiblePage()
        {
            var main = _app?.MainPage;
            if (main == null) return null;
            var page = main.Navigation.ModalStack.LastOrDefault() ?? main;
            while (true)
            {
                if (page is IPageContainer<Page> container && container.CurrentPage != null) page = container.CurrentPage;
                else if (page is FlyoutPage flyout && (flyout.IsPresented ? flyout.Flyout : flyout.Detail) != null)
                    page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                else return page;
            }
        }

        /// <summary>On the loop: enables the platform on the page tree; sends Disappearing/Appearing when the visible page changed.</summary>
        private bool UpdateShownPage()
        {
            if (Closed) return false;
            var main = _app?.MainPage;
            if (main != null)
            {
                EnablePlatform(main);
                foreach (var modal in main.Navigation.ModalStack) EnablePlatform(modal);
            }
            var page = VisiblePage();
            if (page == _shown) return false;
            var old = _shown;
            _shown = page;
            old?.SendDisappearing();
            // Only the innermost visible page gets Appearing and Disappearing here. On a device
            // the root page gets them, and Page.SendAppearing passes them on to each container's
            // current page, so NavigationPage, TabbedPage and FlyoutPage containers see them too.
            page?.SendAppearing();
            return true;
        }

        private static void EnablePlatform(Element element)
        {
            if (element is VisualElement visual && !visual.IsPlatformEnabled) visual.IsPlatformEnabled = true;
            // As a renderer does, a push ends on a later turn of the loop, not inside the call.
            if (element is NavigationPage nav && !NavigationHooked.TryGetValue(nav, out _))
            {
                NavigationHooked.Add(nav, null);
                // Only pushes are hooked. Pops have no handler here, so PopAsync and
                // PopToRootAsync finish inside the call, where an Android navigation renderer
                // finishes them after its transition.
                nav.PushRequested += (s, a) => { var done = new TaskCompletionSource<bool>(); _loop.Post(() => done.SetResult(true)); a.Task = done.Task; };
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList()) EnablePlatform(child);
        }

        private void CloseApp(bool sleep)
        {
            if (Closed) return;
            if (sleep) _app?.SendSleep();
            Closed = true;
        }

        private string Back()
        {
            // The back key is refused while a dialog is up, whereas on Android it cancels the
            // dialog.
            if (_dialogs.Count > 0) return "a dialog is open: answer it first";
            var page = VisiblePage();
            if (page is BaseContentPage custom && custom.EnableBackButtonOverride && custom.CustomBackButtonAction != null)
            {
                custom.CustomBackButtonAction();
                return null;
            }
            var main = _app?.MainPage;
            if (main == null) { CloseApp(true); return null; }
            var target = main.Navigation.ModalStack.LastOrDefault() ?? main;
            if (!target.SendBackButtonPressed()) CloseApp(true);
            return null;
        }

        // ---- dialogs ---------------------------------------------------------------------

        private sealed class Dialog
        {
            public Page Page;
            public AlertArguments Alert;
            public ActionSheetArguments Sheet;
            public PromptArguments Prompt;
        }

        private void Open(Dialog dialog) => _dialogs.Add(dialog);

        private string Answer(string text)
        {
            if (_dialogs.Count == 0) return "no dialog is open";
            var dialog = _dialogs[_dialogs.Count - 1];
            if (dialog.Alert != null)
            {
                var a = dialog.Alert;
                bool? result = Same(text, a.Accept) ? true : Same(text, a.Cancel) ? false : (bool?)null;
                if (result == null) return "the alert's buttons are: " + string.Join(", ", new[] { a.Accept, a.Cancel }.Where(b => b != null));
                _dialogs.Remove(dialog);
                a.SetResult(result.Value);
                return null;
            }
            if (dialog.Sheet != null)
            {
                var s = dialog.Sheet;
                var buttons = SheetButtons(s).ToList();
                var hit = buttons.FirstOrDefault(b => Same(text, b));
                if (hit == null) return "the choices are: " + string.Join(", ", buttons);
                _dialogs.Remove(dialog);
                s.SetResult(hit);
                return null;
            }
            var p = dialog.Prompt;
            _dialogs.Remove(dialog);
            p.SetResult(p.Cancel != null && Same(text, p.Cancel) ? null : text);
            return null;
        }

        private static IEnumerable<string> SheetButtons(ActionSheetArguments s)
        {
            if (s.Destruction != null) yield return s.Destruction;
            foreach (var b in s.Buttons ?? Enumerable.Empty<string>()) if (b != null) yield return b;
            if (s.Cancel != null) yield return s.Cancel;
        }

        private static bool Same(string typed, string button) =>
            button != null && string.Equals(typed.Trim(), button.Trim(), StringComparison.OrdinalIgnoreCase);

        // ---- log -------------------------------------------------------------------------

        private void Report(Exception e)
        {
            lock (_logLock) Errors.Add(e.ToString());
            Console.Error.WriteLine("[phone] the app threw: " + e);
            Log("exception: " + e.GetType().Name + ": " + e.Message);
        }

        private void Log(string line)
        {
            lock (_logLock) _pendingLog.Add(line);
        }

        private string TakeLog()
        {
            lock (_logLock)
            {
                if (_pendingLog.Count == 0) return "";
                var text = string.Join("\n", _pendingLog) + "\n";
                _pendingLog.Clear();
                return text;
            }
        }
    }
}
