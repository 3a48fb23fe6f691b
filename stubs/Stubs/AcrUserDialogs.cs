// Stand-in for Acr.UserDialogs (not served here): only the members the core calls. The console
// dialog service prints alerts, toasts and loading to Output; confirm, action sheet, date and time
// answers come from Answer (the host's input by default, a test's own answers otherwise).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null);
        Task AlertAsync(AlertConfig config);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        IDisposable ActionSheet(ActionSheetConfig config);
        IDisposable DatePrompt(DatePromptConfig config);
        IDisposable TimePrompt(TimePromptConfig config);
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool showProgress = true);
        void ShowLoading(string title = null);
        void HideLoading();
        IDisposable Toast(string message, TimeSpan? dismissTimer = null);
        IDisposable Toast(ToastConfig config);
    }

    public static class UserDialogs
    {
        /// <summary>The dialog service the core calls; a ConsoleUserDialogs unless replaced.</summary>
        public static IUserDialogs Instance { get; set; } = new ConsoleUserDialogs();
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        bool IsShowing { get; }
        void Show();
        void Hide();
    }

    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(2.5);
        public Color? BackgroundColor { get; set; }

        public ToastConfig SetDuration(int millis) => SetDuration(TimeSpan.FromMilliseconds(millis));

        public ToastConfig SetDuration(TimeSpan duration)
        {
            Duration = duration;
            return this;
        }

        public ToastConfig SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
            return this;
        }
    }

    public class ActionSheetOption
    {
        public ActionSheetOption(string text, Action action = null)
        {
            Text = text;
            Action = action;
        }

        public string Text { get; set; }
        public Action Action { get; set; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public ActionSheetOption Cancel { get; set; }
        public IList<ActionSheetOption> Options { get; set; } = new List<ActionSheetOption>();

        public ActionSheetConfig Add(string text, Action action = null)
        {
            Options.Add(new ActionSheetOption(text, action));
            return this;
        }
    }

    public class DatePromptConfig
    {
        public string Title { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public DateTime? SelectedDate { get; set; }
        public DateTime? MinimumDate { get; set; }
        public DateTime? MaximumDate { get; set; }
        public bool IsCancellable { get; set; } = true;
        public Action<DatePromptResult> OnAction { get; set; }
    }

    public class DatePromptResult
    {
        public DatePromptResult(bool ok, DateTime selectedDate)
        {
            Ok = ok;
            SelectedDate = selectedDate;
        }

        public bool Ok { get; }
        public DateTime SelectedDate { get; }
        public DateTime Value => SelectedDate;
    }

    public class TimePromptConfig
    {
        public string Title { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public TimeSpan? SelectedTime { get; set; }
        public bool? Use24HourClock { get; set; }
        public bool IsCancellable { get; set; } = true;
        public Action<TimePromptResult> OnAction { get; set; }
    }

    public class TimePromptResult
    {
        public TimePromptResult(bool ok, TimeSpan selectedTime)
        {
            Ok = ok;
            SelectedTime = selectedTime;
        }

        public bool Ok { get; }
        public TimeSpan SelectedTime { get; }
        public TimeSpan Value => SelectedTime;
    }

    /// <summary>
    /// Dialogs on a console. Alerts, toasts and loading are printed to Output and do not wait.
    /// Questions are printed to Output, then Answer is asked with the question's header line:
    /// confirm is true for "y", "yes" or the OK text; an action sheet takes the option number or
    /// text (empty, "0" or the cancel text cancels); a date is "yyyy-MM-dd" and a time "HH:mm"
    /// (empty cancels when the prompt is cancellable). An answer that does not fit is asked again,
    /// three times at most, then the dialog is cancelled. A null answer (end of input) cancels.
    /// </summary>
    public class ConsoleUserDialogs : IUserDialogs
    {
        private const int Attempts = 3;
        private readonly object _lock = new object();
        private TextWriter _output;
        private ProgressDialog _loading;

        /// <summary>Where dialogs are printed; Console.Out (as it is at the time) unless set.</summary>
        public TextWriter Output
        {
            get => _output ?? Console.Out;
            set => _output = value;
        }

        /// <summary>Question header in, typed answer out; by default the next line of Console.In.</summary>
        public Func<string, string> Answer { get; set; } = question => Console.In.ReadLine();

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            Print("[alert] " + Header(title, message));
            return Task.CompletedTask;
        }

        public Task AlertAsync(AlertConfig config) => AlertAsync(config.Message, config.Title, config.OkText);

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            var ok = okText ?? "Ok";
            var header = $"[confirm] {Header(title, message)} [{ok}/{cancelText ?? "Cancel"}]";
            Print(header);
            var answer = Answer(header)?.Trim();
            var confirmed = answer != null && (answer.Equals("y", StringComparison.OrdinalIgnoreCase)
                                               || answer.Equals("yes", StringComparison.OrdinalIgnoreCase)
                                               || answer.Equals(ok, StringComparison.OrdinalIgnoreCase));
            return Task.FromResult(confirmed);
        }

        public IDisposable ActionSheet(ActionSheetConfig config)
        {
            var header = "[choose] " + Header(config.Title, config.Message);
            var lines = new List<string> { header };
            lines.AddRange(config.Options.Select((o, i) => $"  {i + 1}. {o.Text}"));
            if (config.Cancel != null)
                lines.Add($"  0. {config.Cancel.Text}");
            Print(string.Join(Environment.NewLine, lines));

            ActionSheetOption chosen = null;
            var cancelled = Ask(header, answer =>
            {
                if (answer == "0" || (config.Cancel != null && answer.Equals(config.Cancel.Text, StringComparison.OrdinalIgnoreCase)))
                    return null;
                chosen = int.TryParse(answer, out var number) && number >= 1 && number <= config.Options.Count
                    ? config.Options[number - 1]
                    : config.Options.FirstOrDefault(o => string.Equals(o.Text, answer, StringComparison.OrdinalIgnoreCase));
                return chosen != null;
            }, true);

            if (cancelled)
                config.Cancel?.Action?.Invoke();
            else
                chosen.Action?.Invoke();
            return new Closer();
        }

        public IDisposable DatePrompt(DatePromptConfig config)
        {
            var range = (config.MinimumDate.HasValue ? $" from {config.MinimumDate.Value:yyyy-MM-dd}" : "")
                        + (config.MaximumDate.HasValue ? $" to {config.MaximumDate.Value:yyyy-MM-dd}" : "");
            var header = $"[date] {config.Title ?? "Date"} (yyyy-MM-dd{range}"
                         + (config.SelectedDate.HasValue ? $", now {config.SelectedDate.Value:yyyy-MM-dd}" : "")
                         + (config.IsCancellable ? $", empty = {config.CancelText ?? "Cancel"})" : ")");
            Print(header);

            var date = DateTime.MinValue;
            var cancelled = Ask(header, answer =>
            {
                if (!DateTime.TryParseExact(answer, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    return false;
                return (!config.MinimumDate.HasValue || date >= config.MinimumDate.Value.Date)
                       && (!config.MaximumDate.HasValue || date <= config.MaximumDate.Value.Date);
            }, config.IsCancellable);

            config.OnAction?.Invoke(cancelled
                ? new DatePromptResult(false, config.SelectedDate ?? DateTime.Today)
                : new DatePromptResult(true, date));
            return new Closer();
        }

        public IDisposable TimePrompt(TimePromptConfig config)
        {
            var header = $"[time] {config.Title ?? "Time"} (HH:mm"
                         + (config.SelectedTime.HasValue ? $", now {config.SelectedTime.Value:hh\\:mm}" : "")
                         + (config.IsCancellable ? $", empty = {config.CancelText ?? "Cancel"})" : ")");
            Print(header);

            var time = TimeSpan.Zero;
            var cancelled = Ask(header, answer =>
                TimeSpan.TryParseExact(answer, new[] { @"hh\:mm", @"h\:mm" }, CultureInfo.InvariantCulture, out time)
                && time < TimeSpan.FromDays(1), config.IsCancellable);

            config.OnAction?.Invoke(cancelled
                ? new TimePromptResult(false, config.SelectedTime ?? TimeSpan.Zero)
                : new TimePromptResult(true, time));
            return new Closer();
        }

        /// <summary>Shown (printed) only when showProgress is true; replaces any loading shown before.</summary>
        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool showProgress = true)
        {
            var dialog = new ProgressDialog(this, title);
            lock (_lock)
            {
                _loading?.Hide();
                _loading = dialog;
            }
            if (showProgress)
                dialog.Show();
            return dialog;
        }

        public void ShowLoading(string title = null) => Loading(title);

        public void HideLoading()
        {
            ProgressDialog loading;
            lock (_lock)
            {
                loading = _loading;
                _loading = null;
            }
            loading?.Hide();
        }

        public IDisposable Toast(string message, TimeSpan? dismissTimer = null)
        {
            var config = new ToastConfig(message);
            if (dismissTimer.HasValue)
                config.SetDuration(dismissTimer.Value);
            return Toast(config);
        }

        public IDisposable Toast(ToastConfig config)
        {
            Print("[toast] " + config.Message);
            return new Closer();
        }

        private void Print(string text)
        {
            lock (_lock)
            {
                Output.WriteLine(text);
                Output.Flush();
            }
        }

        private static string Header(string title, string message)
            => string.IsNullOrEmpty(title) ? message : string.IsNullOrEmpty(message) ? title : $"{title}: {message}";

        /// <summary>
        /// Asks until accept says true (answered) or null (cancel). Returns true when cancelled.
        /// </summary>
        private bool Ask(string header, Func<string, bool?> accept, bool cancellable)
        {
            for (var attempt = 1; attempt <= Attempts; attempt++)
            {
                var answer = Answer(header)?.Trim();
                if (answer == null)
                    return true;
                if (answer.Length == 0)
                {
                    if (cancellable)
                        return true;
                    Print("  (an answer is needed)");
                    continue;
                }
                var accepted = accept(answer);
                if (accepted == null)
                    return true;
                if (accepted.Value)
                    return false;
                Print($"  (not an answer: {answer})");
            }
            Print("  (no answer: cancelled)");
            return true;
        }

        private sealed class Closer : IDisposable
        {
            public void Dispose() { }
        }

        private sealed class ProgressDialog : IProgressDialog
        {
            private readonly ConsoleUserDialogs _owner;

            public ProgressDialog(ConsoleUserDialogs owner, string title)
            {
                _owner = owner;
                Title = title;
            }

            public string Title { get; set; }
            public bool IsShowing { get; private set; }

            public void Show()
            {
                if (IsShowing)
                    return;
                IsShowing = true;
                _owner.Print("[loading] " + (Title ?? "..."));
            }

            public void Hide() => IsShowing = false;

            public void Dispose() => Hide();
        }
    }
}
