using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Acr.UserDialogs;
using Shiny;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using Shiny.Notifications;

namespace Syletix.Claims.Host
{
    /// <summary>
    /// Typed lines in place of taps: show, set, run, expand, screens, use, back and notify.
    /// </summary>
    public class HostConsole
    {
        private readonly TextWriter _out;
        private readonly Dictionary<string, IList> _lists = new Dictionary<string, IList>();
        private TaskCompletionSource<bool> _screenChanged = NewSignal();
        private HostTree _tree;

        public HostConsole(TextWriter output)
        {
            _out = output;
            HostSetup.Navigation.Shown += vm => _screenChanged.TrySetResult(true);
            HostSetup.Navigation.Closed += vm => _screenChanged.TrySetResult(true);
        }

        public IMvxViewModel Current => HostSetup.Navigation.Current;

        public async Task Execute(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;

            switch (parts[0])
            {
                case "show":
                    Show();
                    break;
                case "set":
                    Set(parts[1], parts.Length > 2 ? parts[2] : null);
                    break;
                case "run":
                    await Run(parts[1], parts.Length > 2 ? parts[2] : null);
                    break;
                case "expand":
                    Tree(Current.GetType().GetProperty("Items")?.GetValue(Current))?.Toggle(int.Parse(parts[1]));
                    Show();
                    break;
                case "screens":
                    var open = HostSetup.Navigation.OpenViewModels;
                    for (var i = 0; i < open.Count; i++)
                        _out.WriteLine($"{i}: {open[i].GetType().Name}{(ReferenceEquals(open[i], Current) ? " *" : "")}");
                    break;
                case "use":
                    HostSetup.Navigation.BringToFront(HostSetup.Navigation.OpenViewModels[int.Parse(parts[1])]);
                    Show();
                    break;
                case "back":
                    await Back();
                    break;
                case "notify":
                    var sent = ShinyHost.Resolve<INotificationManager>() is NotificationManager manager ? manager.Sent.LastOrDefault() : null;
                    if (sent == null)
                        _out.WriteLine("no notification");
                    else
                        await Wait(() => ShinyHost.Resolve<INotificationDelegate>().OnEntry(new NotificationResponse(sent)));
                    break;
                default:
                    _out.WriteLine("commands: show | set PATH VALUE | run COMMAND|METHOD [ARG…|#n|#LIST.n] | expand N | screens | use N | back | notify | quit");
                    break;
            }
        }

        /// <summary>
        /// Prints the current view model's values, and each list with an index per item.
        /// </summary>
        public void Show()
        {
            var vm = Current;
            _out.WriteLine($"== {vm?.GetType().Name}");
            if (vm == null)
                return;

            _lists.Clear();
            foreach (var property in Properties(vm))
            {
                object value;
                try { value = property.GetValue(vm); }
                catch (Exception) { continue; }

                if (typeof(ICommand).IsAssignableFrom(property.PropertyType) || value is Delegate)
                    continue;
                if (value is byte[] bytes)
                {
                    // A document (such as a voucher report) is written to a file, as a viewer would open it.
                    var path = Path.Combine(HostSetup.DataFolder, $"{vm.GetType().Name}.{property.Name}.pdf");
                    File.WriteAllBytes(path, bytes);
                    _out.WriteLine($"{property.Name} = {bytes.Length} bytes in {path}");
                }
                else if (value is IList list && !(value is Array))
                {
                    // Items with children are shown as the tree control's rows, one line a row.
                    var rows = property.Name == "Items" ? Tree(list)?.Rows : null;
                    _lists[property.Name] = list = rows?.Select(row => row.Content).ToList() ?? list;
                    _out.WriteLine($"{property.Name}: {list.Count}");
                    for (var i = 0; i < list.Count; i++)
                        _out.WriteLine($"  #{i} {(rows == null ? "" : Row(rows[i]))}{Describe(list[i])}");
                }
                else
                {
                    _out.WriteLine($"{property.Name} = {Describe(value)}");
                }
            }
        }

        /// <summary>
        /// Sets a property, or one along a dotted path whose number steps index a list
        /// (WorkRequest.Observations, CustomFields.1.Value).
        /// </summary>
        private void Set(string path, string text)
        {
            object target = Current;
            var steps = path.Split('.');
            foreach (var step in steps.SkipLast(1))
                target = int.TryParse(step, out var index) ? ((IList)target)[index] : target.GetType().GetProperty(step).GetValue(target);
            var property = target.GetType().GetProperty(steps[^1]);
            property.SetValue(target, Argument(text, property.PropertyType));
        }

        /// <summary>
        /// The tree control's rows over items that have children, built anew when the items are
        /// replaced (as by a search); null for other items.
        /// </summary>
        private HostTree Tree(object items)
        {
            if (!(items is IList list) || !list.Cast<object>().Any(item => item?.GetType().GetProperty("Children") != null))
                return null;
            if (_tree?.Source != list)
                _tree = new HostTree(list);
            return _tree;
        }

        private static string Row(Syncfusion.TreeView.Engine.TreeViewNode node)
        {
            return new string(' ', 2 * node.Level) + (!node.HasChildNodes ? "    " : node.IsExpanded ? "[-] " : "[+] ");
        }

        /// <summary>
        /// Runs a command until it ends or the screen changes (a command may wait on the screen it
        /// opened until that one closes).
        /// </summary>
        private async Task Run(string name, string text)
        {
            var command = Current.GetType().GetProperty(name)?.GetValue(Current) as ICommand;
            if (command == null)
            {
                await Call(name, text);
                return;
            }

            var argument = Argument(text, ParameterType(command));
            await Wait(() => command is MvxAsyncCommandBase asyncCommand
                ? asyncCommand.ExecuteAsync(argument)
                : Task.Run(() => command.Execute(argument)));
        }

        /// <summary>
        /// Calls a public method that a view calls on its view model (a rating, a swipe, a custom
        /// field's row), with one argument a word, the last taking the rest of the line. A returned
        /// task is followed like a command, and a returned value is printed.
        /// </summary>
        private async Task Call(string name, string text)
        {
            var vm = Current;
            var words = text?.Split(' ', StringSplitOptions.RemoveEmptyEntries).Length ?? 0;
            var method = vm.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == name && !m.IsSpecialName).OrderBy(m => Math.Abs(m.GetParameters().Length - words)).FirstOrDefault();
            if (method == null)
            {
                _out.WriteLine($"no command {name}");
                return;
            }

            var parameters = method.GetParameters();
            var values = parameters.Length == 0 ? new string[0] : text?.Split(' ', parameters.Length, StringSplitOptions.RemoveEmptyEntries) ?? new string[0];
            var arguments = parameters.Select((p, i) => Argument(values.ElementAtOrDefault(i), p.ParameterType)).ToArray();
            await Wait(async () =>
            {
                var result = await Task.Run(() => method.Invoke(vm, arguments));
                if (result is Task task)
                {
                    await task;
                    result = method.ReturnType.IsGenericType ? method.ReturnType.GetProperty("Result").GetValue(task) : null;
                }
                if (method.ReturnType != typeof(void) && method.ReturnType != typeof(Task))
                    _out.WriteLine($"{name} = {Describe(result)}");
            });
        }

        /// <summary>
        /// The work request's screen and its tabs are one activity on Android, whose back button asks
        /// before leaving it; any other screen just closes.
        /// </summary>
        private async Task Back()
        {
            var root = HostSetup.Navigation.OpenViewModels.LastOrDefault(vm => vm is WorkRequestRootViewModel);
            var tabs = new[] { typeof(WorkRequestRootViewModel), typeof(WorkRequestViewModel), typeof(WorkRequestDetailsViewModel), typeof(WorkRequestStateListViewModel),
                typeof(WorkRequestAttachmentsViewModel), typeof(WorkRequestCommentsSolutionViewModel), typeof(WorkRequestVoucherListViewModel), typeof(WorkRequestAlarmListViewModel) };
            if (root == null || !tabs.Contains(Current.GetType()))
            {
                await HostSetup.Navigation.Close(Current);
                return;
            }

            if (await UserDialogs.Instance.ConfirmAsync(AppResources.WillLoseChangesQuestion, null, AppResources.Yes, AppResources.No))
                await HostSetup.Navigation.Close(root);
        }

        private async Task Wait(Func<Task> start)
        {
            // Renewed before the command starts: a command may open its screen before it first awaits.
            var changed = _screenChanged = NewSignal();
            var task = start();
            // A command that opens several screens (such as tabs) is followed until they settle.
            while (await Task.WhenAny(task, changed.Task) == changed.Task)
            {
                changed = _screenChanged = NewSignal();
                if (await Task.WhenAny(task, changed.Task, Task.Delay(300)) != changed.Task)
                    break;
            }
            // A screen still opening, such as the next picker of a command that the closed screen
            // handed back to, is waited for (ten seconds at most).
            for (var i = 0; i < 200 && HostSetup.Navigation.Opening; i++)
                await Task.Delay(50);
            if (task.IsFaulted)
                _out.WriteLine($"error: {task.Exception.GetBaseException().Message}");
        }

        private object Argument(string text, Type type)
        {
            if (text == null)
                return null;
            if (text.StartsWith("#"))
            {
                var reference = text.Substring(1).Split('.');
                var list = reference.Length > 1 ? _lists[reference[0]] : _lists.Values.First();
                return list[int.Parse(reference[^1])];
            }

            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string) || target == typeof(object))
                return text;
            if (target.IsEnum)
                return Enum.Parse(target, text);
            if (target == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }

        private static Type ParameterType(ICommand command)
        {
            var generic = command.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && (i.GetGenericTypeDefinition() == typeof(IMvxCommand<>) || i.GetGenericTypeDefinition() == typeof(IMvxAsyncCommand<>)));
            return generic?.GetGenericArguments()[0] ?? typeof(object);
        }

        private static IEnumerable<PropertyInfo> Properties(object target)
        {
            return target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.Name != "TextSource" && p.Name != "InitializeTask");
        }

        private static string Describe(object value)
        {
            if (value == null)
                return "null";
            var type = value.GetType();
            if (IsSimple(type))
                return Convert.ToString(value, CultureInfo.InvariantCulture);

            var fields = Properties(value)
                .Select(p => { try { return (p.Name, Value: p.GetValue(value)); } catch (Exception) { return (p.Name, Value: null); } })
                .Where(f => f.Value != null && IsSimple(f.Value.GetType()))
                .Select(f => $"{f.Name}={Convert.ToString(f.Value, CultureInfo.InvariantCulture)}");
            return $"{type.Name} {{ {string.Join(", ", fields)} }}";
        }

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        private static TaskCompletionSource<bool> NewSignal()
        {
            return new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        }
    }
}
