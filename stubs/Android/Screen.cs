// Stand-in for the Android screen (not a renderer): once the UI loop settles it prints the page on top, open popups and
// alerts as text, and applies typed lines (tap, type, pick, scan, push, pull, back, quit); the line after an alert answers it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ActionSheetArguments = Xamarin.Forms.Internals.ActionSheetArguments;
using AlertArguments = Xamarin.Forms.Internals.AlertArguments;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class Screen : IDisposable
    {
        const string PopupOpened = "StandIn.PopupOpened", PopupClosed = "StandIn.PopupClosed";
        readonly List<(object Owner, View View)> popups = new List<(object, View)>();
        readonly List<(object Args, string Text)> dialogs = new List<(object, string)>();
        readonly Queue<string> answers = new Queue<string>();
        readonly HashSet<Page> shown = new HashSet<Page>();
        readonly StringBuilder log = new StringBuilder();
        readonly TextWriter console = Console.Out;
        readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> itemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        readonly Dictionary<Element, string> names = new Dictionary<Element, string>();
        Application attached;
        bool syncPosted;

        public Screen()
        {
            Loop = new UiLoop(Crash);
            Console.SetOut(new Capture(console, this));
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) =>
                OpenDialog(a, $"[Alert] {a.Title}: {a.Message} [{Join(a.Cancel, a.Accept)}]"));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) =>
                OpenDialog(a, $"[ActionSheet] {a.Title} [{Join(a.Buttons.Prepend(a.Destruction).Prepend(a.Cancel).ToArray())}]"));
            MessagingCenter.Subscribe<object, View>(this, PopupOpened, (o, v) => { lock (popups) popups.Add((o, v)); });
            MessagingCenter.Subscribe<object, View>(this, PopupClosed, (o, v) => { lock (popups) popups.RemoveAll(p => p.View == v); });
        }

        public UiLoop Loop { get; }
        public bool Echo { get; set; }
        public TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(150);
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);
        public string Text { get; private set; } = "";
        public List<string> Alerts { get; } = new List<string>();
        public List<Exception> Errors { get; } = new List<Exception>();
        public bool Quitting { get; private set; }
        public Page Page => Loop.Invoke(() => Chain().LastOrDefault());
        public T Query<T>(Func<T> f) => Loop.Invoke(f);

        // Runs one typed line (or answers the open alert with it), waits until the UI settles, returns what was printed.
        public string Do(string line)
        {
            try
            {
                if (!AnswerOpen(line.Trim()))
                    Loop.Invoke(() => Command(line.Trim()));
            }
            catch (Exception e)
            {
                Crash(e);
            }
            return Quitting ? Flush() : Settle();
        }

        // Answers for alerts and action sheets to come (or open now), used in order.
        public void Answer(params string[] texts)
        {
            lock (dialogs)
            {
                foreach (var text in texts)
                    answers.Enqueue(text);
                while (answers.Count > 0 && dialogs.Count > 0 && TryAnswer(dialogs[0].Args, answers.Peek()))
                {
                    Write(dialogs[0].Text + " -> " + answers.Dequeue());
                    dialogs.RemoveAt(0);
                }
            }
        }

        // Runs f on the UI loop as an async operation, so that Settle waits for it.
        public Task OnUi(Func<Task> f)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Loop.Post(async _ =>
            {
                try { await f(); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); }
            }, null);
            return done.Task;
        }

        // Waits until no work is queued and no async operation runs (or an alert waits for its answer), then prints.
        public string Settle()
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                Thread.Sleep(10);
                bool asking;
                lock (dialogs)
                    asking = dialogs.Count > 0;
                if (Loop.QueueEmpty && (Loop.Operations == 0 || asking) && Loop.SinceWork >= Quiet)
                {
                    if (!Loop.Invoke(SyncPages))
                        break;
                }
                else if (watch.Elapsed > Timeout)
                {
                    Write($"[Host] still busy after {Timeout.TotalSeconds:0} s; the screen as it is now:");
                    break;
                }
            }
            var text = Loop.Invoke(Render);
            lock (dialogs)
                text += dialogs.Count > 0 ? dialogs[0].Text + Environment.NewLine : "";
            if (Echo)
                console.WriteLine(text == Text ? "(screen unchanged)" : text.TrimEnd());
            Text = text;
            lock (log)
                log.Append(text);
            return Flush();
        }

        public void Write(string line)
        {
            lock (log)
                log.AppendLine(line);
            if (Echo)
                console.WriteLine(line);
        }

        public void Quit()
        {
            Quitting = true;
            Write("[Host] the app quits");
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<object, View>(this, PopupOpened);
            MessagingCenter.Unsubscribe<object, View>(this, PopupClosed);
            Loop.Dispose();
            Console.SetOut(console);
            AndroidHost.Detach(this);
        }

        internal void Attach(Application app)
        {
            if (attached == app)
                return;
            attached = app;
            app.ModalPushed += (s, e) => PostSync();
            app.ModalPopped += (s, e) => PostSync();
            app.DescendantAdded += (s, e) => PostSync();
            app.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    DropModals(app);
                PostSync();
            };
        }

        // Android shows a new MainPage alone: the modal pages over the old one go with it.
        static async void DropModals(Application app)
        {
            while (app.MainPage?.Navigation.ModalStack.Count > 0)
                await app.MainPage.Navigation.PopModalAsync(false);
        }

        internal void Crash(Exception e)
        {
            lock (Errors)
                Errors.Add(e);
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Write($"[Crash] {e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
        }

        string Flush()
        {
            lock (log)
            {
                var all = log.ToString();
                log.Clear();
                return all;
            }
        }

        void PostSync()
        {
            if (!syncPosted)
                Loop.Post(_ => { syncPosted = false; SyncPages(); }, null);
            syncPosted = true;
        }

        // What the Android platform does for the pages it shows: IsPlatformEnabled, then Appearing/Disappearing.
        bool SyncPages()
        {
            bool changed = false;
            foreach (var page in AllPages().Where(p => !p.IsPlatformEnabled))
                page.IsPlatformEnabled = changed = true;
            var chain = Chain();
            foreach (var page in shown.Where(p => !chain.Contains(p)).ToList())
            {
                shown.Remove(page);
                page.SendDisappearing();
                changed = true;
            }
            foreach (var page in chain.Where(shown.Add))
            {
                page.SendAppearing();
                changed = true;
            }
            return changed;
        }

        static IEnumerable<Page> AllPages()
        {
            var main = Application.Current?.MainPage;
            return main == null ? Enumerable.Empty<Page>() : main.Navigation.ModalStack.Prepend(main).SelectMany(Tree);
        }

        static IEnumerable<Page> Tree(Page page) => page.LogicalChildren.OfType<Page>().SelectMany(Tree).Prepend(page);

        // The shown page and its containers, outermost first: the modal top or MainPage, then each CurrentPage.
        static List<Page> Chain()
        {
            var list = new List<Page>();
            var main = Application.Current?.MainPage;
            var modal = main?.Navigation.ModalStack;
            for (var p = modal?.Count > 0 ? modal[modal.Count - 1] : main; p != null; p = (p as IPageContainer<Page>)?.CurrentPage)
                list.Add(p);
            return list;
        }

        bool AnswerOpen(string line)
        {
            lock (dialogs)
            {
                if (dialogs.Count == 0)
                    return false;
                if (TryAnswer(dialogs[0].Args, line))
                    dialogs.RemoveAt(0);
                else
                    Write("[Host] answer with one of the buttons: " + dialogs[0].Text);
                return true;
            }
        }

        bool TryAnswer(object args, string answer)
        {
            bool Is(string button) => !string.IsNullOrEmpty(button) && string.Equals(button.Trim(), answer.Trim(), StringComparison.OrdinalIgnoreCase);
            if (args is AlertArguments a && (Is(a.Accept) || Is(a.Cancel) || string.IsNullOrEmpty(a.Accept)))
                Loop.Post(_ => a.SetResult(Is(a.Accept)), null);
            else if (args is ActionSheetArguments s && s.Buttons.Prepend(s.Destruction).Prepend(s.Cancel).FirstOrDefault(Is) is string chosen)
                Loop.Post(_ => s.SetResult(chosen), null);
            else
                return false;
            return true;
        }

        void OpenDialog(object args, string text)
        {
            lock (dialogs)
            {
                Alerts.Add(text);
                if (dialogs.Count == 0 && answers.Count > 0 && TryAnswer(args, answers.Peek()))
                    Write(text + " -> " + answers.Dequeue());
                else
                    dialogs.Add((args, text));
            }
        }

        static string Join(params string[] buttons) => string.Join(" | ", buttons.Where(b => !string.IsNullOrEmpty(b)));

        string Render()
        {
            var chain = Chain();
            if (chain.Count == 0)
                return "(no page)" + Environment.NewLine;
            var (page, open) = Scan(chain);
            int modals = chain[0].Navigation.ModalStack.Count;
            var lines = new List<string> { "=== " + (modals > 0 ? $"modal {modals}: " : "") + string.Join(" > ", chain.Select(PageLabel)) + " ===" };
            foreach (var root in page)
                Print(root, 0, lines);
            foreach (var (owner, view) in open)
            {
                lines.Add($"--- popup {(owner is Element e ? Name(e) : null) ?? owner.GetType().Name} ---");
                Print(view, 1, lines);
            }
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        static string PageLabel(Page p) => p switch
        {
            TabbedPage t => t.GetType().Name + " " + string.Join(" ", t.Children.Select(c => c == t.CurrentPage ? "[" + TabTitle(c) + "]" : TabTitle(c))),
            NavigationPage n => $"NavigationPage({n.Navigation.NavigationStack.Count})",
            _ => p.GetType().Name + (string.IsNullOrEmpty(p.Title) ? "" : $" \"{p.Title}\"")
        };

        static string TabTitle(Page p) => !string.IsNullOrEmpty(p.Title) ? p.Title : (p as NavigationPage)?.RootPage?.Title ?? p.GetType().Name;

        // Names the elements held in fields of the pages, popup owners and custom views; returns the roots to walk.
        (List<Element> Page, List<(object Owner, View View)> Popups) Scan(List<Page> chain)
        {
            names.Clear();
            var roots = new List<Element> { NavigationPage.GetTitleView(chain.Last()), (chain.Last() as ContentPage)?.Content }.Where(r => r != null).ToList();
            List<(object Owner, View View)> open;
            lock (popups)
                open = popups.ToList();
            foreach (var owner in chain.Cast<object>().Concat(open.Select(p => p.Owner)))
                NameFields(owner);
            foreach (var e in roots.Concat(open.Select(p => p.View)).SelectMany(Visible).Where(e => e.GetType().Assembly != typeof(Element).Assembly))
                NameFields(e);
            return (roots, open);
        }

        void NameFields(object owner)
        {
            for (var t = owner.GetType(); t != null && t.Assembly != typeof(Element).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(owner) is Element e && e != owner && !names.ContainsKey(e))
                        names[e] = f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name;
        }

        string Name(Element e) => !string.IsNullOrEmpty(e.StyleId) ? e.StyleId : names.TryGetValue(e, out var n) ? n : null;

        IEnumerable<Element> Visible(Element e) =>
            e is VisualElement v && !v.IsVisible ? Enumerable.Empty<Element>() : Children(e).SelectMany(Visible).Prepend(e);

        List<Element> Children(Element e)
        {
            var cells = (e as ITemplatedItemsView<Cell>)?.TemplatedItems;
            return e switch
            {
                ListView _ => Enumerable.Range(0, cells.Count).Select(i => (Element)cells[i]).ToList(),
                ItemsView iv => ItemViews(iv),
                ViewCell vc => new List<Element> { vc.View }.Where(v => v != null).ToList(),
                Page _ => new List<Element>(),
                _ => e.LogicalChildren.ToList()
            };
        }

        // A CollectionView shows nothing without a renderer: one view per item from its template, kept per item.
        List<Element> ItemViews(ItemsView iv)
        {
            var map = itemViews.GetOrCreateValue(iv);
            var items = iv.ItemsSource?.Cast<object>().Where(i => i != null).Distinct().ToList() ?? new List<object>();
            foreach (var gone in map.Keys.Where(k => !items.Contains(k)).ToList())
            {
                iv.RemoveLogicalChild(map[gone]);
                map.Remove(gone);
            }
            foreach (var item in items.Where(i => !map.ContainsKey(i)))
            {
                var content = (iv.ItemTemplate is DataTemplateSelector s ? s.SelectTemplate(item, iv) : iv.ItemTemplate)?.CreateContent();
                var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item.ToString() };
                view.BindingContext = item;
                // Every item gets a view at once and stays a logical child of the view, unlike
                // Android, where a RecyclerView makes views only for the items on screen and
                // reuses them.
                iv.AddLogicalChild(view);
                map[item] = view;
            }
            return items.Select(i => (Element)map[i]).ToList();
        }

        // A described element indents what is inside it; each list item is one line, its parts joined by " | ".
        void Print(Element e, int depth, List<string> lines)
        {
            if (e is VisualElement v && !v.IsVisible)
                return;
            var children = Children(e);
            var line = Describe(e, children.Count);
            if (line != null)
                lines.Add(new string(' ', 2 * depth++) + line);
            foreach (var child in children)
            {
                var item = e is ListView || e is ItemsView ? new List<string>() : lines;
                Print(child, item == lines ? depth : 0, item);
                if (item != lines)
                    lines.Add(new string(' ', 2 * depth) + "- " + string.Join(" | ", item.Select(l => l.Trim())));
            }
        }

        string Describe(Element e, int count)
        {
            var name = Name(e);
            var head = e.GetType().Name + (name == null ? "" : " " + name);
            var line = e switch
            {
                Label l => LabelText(l) is var t && t.Length > 0 ? (name == null ? t : name + ": " + t) : null,
                Button b => $"{head} \"{b.Text}\"" + (b.GetType().GetProperty("IsChecked")?.GetValue(b) is bool on ? (on ? " [x]" : " [ ]") : ""),
                Entry en => $"{head} = \"{(en.IsPassword && !string.IsNullOrEmpty(en.Text) ? "***" : en.Text)}\"{Hint(e)}",
                InputView input => $"{head} = \"{input.Text}\"{Hint(e)}",
                Picker p => $"{head} = \"{(p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "")}\"{Hint(e)} {{{string.Join("|", p.Items)}}}",
                DatePicker d => $"{head} = {d.Date:yyyy-MM-dd}",
                CheckBox c => $"{head} [{(c.IsChecked ? "x" : " ")}]",
                Switch s => $"{head} [{(s.IsToggled ? "on" : "off")}]",
                View bc when bc.GetType().GetProperty("BarcodeValue") is PropertyInfo value => $"{head} {bc.GetType().GetProperty("BarcodeFormat")?.GetValue(bc)} {value.GetValue(bc)}"
                    + (bc.GetType().GetProperty("PixelData")?.GetValue(bc) == null ? " (the stand-in could not encode it)" : ""),
                Image i when name != null || i.Source is UriImageSource => $"{head} {(i.Source as FileImageSource)?.File ?? (i.Source as UriImageSource)?.Uri?.ToString()}",
                ActivityIndicator a when a.IsRunning => head + " (busy)",
                ProgressBar pb => $"{head} {pb.Progress:P0}",
                WebView w => $"{head} {(w.Source as UrlWebViewSource)?.Url}",
                ListView _ => head + (count == 0 ? " (empty)" : ":"),
                ItemsView iv => head + (count > 0 ? ":" : iv.EmptyView is string s ? $" (empty: {s})" : " (empty)"),
                TextCell tc => tc.Text + (string.IsNullOrEmpty(tc.Detail) ? "" : " / " + tc.Detail),
                View view when name != null && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() => head + " (tappable)",
                _ => null
            };
            return line != null && !(e is Label) && e is VisualElement ve && !ve.IsEnabled ? line + " [disabled]" : line;
        }

        static string LabelText(Label l) => l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text ?? "";

        // An input's placeholder, or else the hint of the text-input layout around it.
        static string Hint(Element e)
        {
            var hint = e switch { Entry en => en.Placeholder, Editor ed => ed.Placeholder, SearchBar sb => sb.Placeholder, Picker p => p.Title, _ => null };
            for (var p = e.Parent; string.IsNullOrEmpty(hint) && p != null && !(p is Page); p = p.Parent)
                hint = p.GetType().GetProperty("Hint")?.GetValue(p) as string;
            return string.IsNullOrEmpty(hint) ? "" : $" ({hint})";
        }

        static IEnumerable<string> Texts(Element e) => e switch
        {
            Button b => new[] { b.Text },
            Label l => l.FormattedText?.Spans.Select(s => s.Text).Prepend(LabelText(l)) ?? new[] { l.Text },
            TextCell c => new[] { c.Text },
            InputView _ or Picker _ => new[] { Hint(e).Trim(' ', '(', ')') },
            _ => Array.Empty<string>()
        };

        // By name, else by shown text (exact, then ignoring case), else an input with neither name nor hint by its type name,
        // in open popups first; "KEY#2" takes the second match.
        Element Find(string key, bool byText = true)
        {
            int index = 1;
            var m = Regex.Match(key, @"^(.*)#(\d+)$");
            if (m.Success)
                (key, index) = (m.Groups[1].Value, int.Parse(m.Groups[2].Value));
            key = key.Trim().Trim('"');
            var chain = Chain();
            if (chain.Count == 0)
                return null;
            var (page, open) = Scan(chain);
            var all = open.AsEnumerable().Reverse().Select(p => (Element)p.View).Concat(page).SelectMany(Visible).ToList();
            var hits = all.Where(e => Name(e) == key).ToList();
            if (hits.Count == 0 && byText)
                hits = all.Where(e => Texts(e).Any(t => t?.Trim() == key)).ToList();
            if (hits.Count == 0 && byText)
                hits = all.Where(e => Texts(e).Prepend(Name(e)).Any(t => string.Equals(t?.Trim(), key, StringComparison.OrdinalIgnoreCase))).ToList();
            if (hits.Count == 0 && byText)
                hits = all.Where(e => e is InputView && Name(e) == null && Hint(e) == "" && e.GetType().Name == key).ToList();
            return hits.Count >= index ? hits[index - 1] : null;
        }

        int Command(string line)
        {
            var verb = line.Split(' ')[0];
            var rest = line.Substring(verb.Length).Trim();
            var m = Regex.Match(rest, "^(\"[^\"]*\"|\\S+)\\s*(.*)$");
            var name = m.Groups[1].Value.Trim('"');
            var text = Regex.Replace(m.Groups[2].Value, "^\"(.*)\"$", "$1");
            var e = name.Length > 0 && verb is "type" or "pick" or "pull" ? Find(name) : null;
            if (verb == "tap" && rest.Length > 0)
                Tap(rest.Trim('"'));
            else if (verb == "type" && e is InputView input)
            {
                input.Text = text.Replace("\\n", "\n");
                (e as Editor)?.SendCompleted();
            }
            else if (verb == "type" && e is DatePicker d && DateTime.TryParse(text, out var date))
                d.Date = date;
            else if (verb == "pick" && e is Picker p)
            {
                var i = p.Items.IndexOf(p.Items.FirstOrDefault(x => string.Equals(x, text, StringComparison.OrdinalIgnoreCase)));
                if (i < 0)
                    Write($"[Host] {name} has no item \"{text}\"; items: {string.Join(" | ", p.Items)}");
                else
                    p.SelectedIndex = i;
            }
            else if (verb is "type" or "pick")
                Write(e == null ? $"[Host] nothing named \"{name}\"" : $"[Host] cannot {verb} into {e.GetType().Name} {name}");
            else if (verb == "scan")
                Call(Chain().AsEnumerable().Reverse().Concat(AllPages()).FirstOrDefault(pg => pg.GetType().GetMethod("RaiseScanResult") != null),
                    "RaiseScanResult", rest, "no scanner is open");
            else if (verb == "push")
                Call(Type.GetType("Plugin.FirebasePushNotification.CrossFirebasePushNotification, Plugin.FirebasePushNotification")?.GetProperty("Current")?.GetValue(null),
                    "OpenNotification", Regex.Matches(rest, "([^\\s=]+)=(\"[^\"]*\"|\\S*)").ToDictionary(x => x.Groups[1].Value, x => (object)x.Groups[2].Value.Trim('"')),
                    "no push stand-in (CrossFirebasePushNotification.Current.OpenNotification)");
            else if (verb == "pull")
                Pull(name.Length > 0 ? e : (Chain().LastOrDefault() as ContentPage)?.Content);
            else if (verb == "back" && Chain().FirstOrDefault()?.SendBackButtonPressed() != true)
                Write("[Host] back on the first page would close the app; ignored");
            else if (verb == "quit")
                Quit();
            else if (verb != "back")
                Write("[Host] commands: tap NAME-or-TEXT | type NAME TEXT (\\n: new line) | pick NAME ITEM | scan CODE | push KEY=VALUE ... | pull [NAME] | back | quit");
            return 0;
        }

        // The camera and the push service are devices: the scanner page or push stand-in gets what was typed.
        void Call(object target, string method, object argument, string missing)
        {
            if (target?.GetType().GetMethod(method) is MethodInfo call)
                call.Invoke(target, new[] { argument });
            else
                Write("[Host] " + missing);
        }

        // By name; else a tab title switches tabs; else by shown text. Buttons click, check boxes and switches toggle,
        // a span with a tap gesture gets it, else the nearest tap gesture, list row or CollectionView item around it.
        void Tap(string key)
        {
            var e = Find(key, false);
            var tab = Chain().OfType<TabbedPage>().SelectMany(t => t.Children.Select(c => (Tabs: t, Page: c))).FirstOrDefault(x => TabTitle(x.Page) == key);
            if (e == null && tab.Tabs != null)
                tab.Tabs.CurrentPage = tab.Page;
            else if ((e ??= Find(key)) == null)
                Write($"[Host] nothing named or showing \"{key}\"");
            else if (e is VisualElement ve && !ve.IsEnabled)
                Write($"[Host] {key} is disabled");
            else if (e is IButtonController button)
                button.SendClicked();
            else if (e is CheckBox check)
                check.IsChecked = !check.IsChecked;
            else if (e is Switch toggle)
                toggle.IsToggled = !toggle.IsToggled;
            else if ((e as Label)?.FormattedText?.Spans.FirstOrDefault(s => s.Text?.Trim() == key && s.GestureRecognizers.Any()) is Span span)
                span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList().ForEach(g => g.SendTapped((View)e));
            else if (!TapAround(e))
                Write($"[Host] nothing happens on tapping {key}");
        }

        bool TapAround(Element e)
        {
            for (var x = e; x != null && !(x is Page); x = x.Parent)
            {
                var taps = (x as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                if (taps?.Count > 0)
                    taps.ForEach(g => g.SendTapped((View)x));
                else if (x is Cell cell && cell.Parent is ListView list)
                    list.NotifyRowTapped(((ITemplatedItemsView<Cell>)list).TemplatedItems.GetGlobalIndexOfItem(cell.BindingContext), cell);
                else if (x.Parent is SelectableItemsView items && itemViews.TryGetValue(items, out var map) && map.ContainsValue(x as View))
                {
                    if (items.SelectionMode != SelectionMode.None)
                        items.SelectedItem = x.BindingContext;
                }
                else
                    continue;
                return true;
            }
            return false;
        }

        // The element (or the nearest one around it) that refreshes: RaiseRefreshing(), a RefreshView or a ListView.
        void Pull(Element e)
        {
            for (var x = e; x != null; x = x.Parent)
            {
                var raise = x.GetType().GetMethod("RaiseRefreshing", Type.EmptyTypes);
                if (raise == null && !(x is RefreshView) && !(x is ListView))
                    continue;
                raise?.Invoke(x, null);
                (x as RefreshView)?.SetValue(RefreshView.IsRefreshingProperty, true);
                (x as ListView)?.BeginRefresh();
                return;
            }
            Write("[Host] nothing to pull there");
        }

        // What stand-ins print ([Browser] ..., mails) goes on to the console and into the result of the next Do.
        sealed class Capture : TextWriter
        {
            readonly TextWriter inner;
            readonly Screen screen;

            public Capture(TextWriter inner, Screen screen) => (this.inner, this.screen) = (inner, screen);

            public override Encoding Encoding => inner.Encoding;

            public override void Write(char value) => Write(value.ToString());

            public override void Write(string value)
            {
                inner.Write(value);
                lock (screen.log)
                    screen.log.Append(value);
            }
        }
    }
}
