// Stand-in for MvvmCross 8 (not served here): only the members the core calls, plus the hooks the
// console host needs: a fresh IoC container per start (MvxIoCProvider.Initialize/Reset), and on
// MvxNavigationService the Shown/Closed events, the open view models and BringToFront.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using MvvmCross.IoC;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace MvvmCross
{
    /// <summary>Linker hint on Xamarin; no effect here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }

    public static class Mvx
    {
        /// <summary>The current container; one is started on first use if none was.</summary>
        public static IMvxIoCProvider IoCProvider => MvxIoCProvider.Current;
    }
}

namespace MvvmCross.Base
{
    public static class MvxSingleton
    {
        /// <summary>Drops the IoC container, so the next start begins empty.</summary>
        public static void ClearAllSingletons() => MvxIoCProvider.Reset();
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);
        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;
        void RegisterType(Type from, Type to);
        void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class;
        void RegisterSingleton(Type type, object instance);
        void RegisterSingleton(Type type, Func<object> constructor);
    }

    public class MvxIoCResolveException : Exception
    {
        public MvxIoCResolveException(string message) : base(message) { }
    }

    /// <summary>
    /// The container. Registrations are by exact type. Construction picks the public constructor
    /// with the most parameters that can all be filled: registered types are resolved, parameters
    /// with a default value get it, other concrete classes are constructed the same way.
    /// </summary>
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private static readonly object StaticLock = new object();
        private static MvxIoCProvider _current;

        [ThreadStatic] private static HashSet<Type> _constructing;

        private readonly object _lock = new object();
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        public MvxIoCProvider()
        {
            RegisterSingleton<IMvxIoCProvider>(this);
        }

        public static IMvxIoCProvider Current
        {
            get
            {
                lock (StaticLock)
                    return _current ??= new MvxIoCProvider();
            }
        }

        /// <summary>Starts a new, empty container and makes it Mvx.IoCProvider (a fresh start).</summary>
        public static IMvxIoCProvider Initialize()
        {
            lock (StaticLock)
                return _current = new MvxIoCProvider();
        }

        /// <summary>Drops the current container; the next use of Mvx.IoCProvider starts an empty one.</summary>
        public static void Reset()
        {
            lock (StaticLock)
                _current = null;
        }

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type)
        {
            lock (_lock)
                return _factories.ContainsKey(type);
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (TryResolve(type, out var resolved))
                return resolved;
            throw new MvxIoCResolveException($"Failed to resolve type {type.FullName}: nothing is registered for it");
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var found = TryResolve(typeof(T), out var value);
            resolved = (T)value;
            return found;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> factory;
            lock (_lock)
                _factories.TryGetValue(type, out factory);
            resolved = factory?.Invoke();
            return factory != null;
        }

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        public object IoCConstruct(Type type)
        {
            if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
                throw new MvxIoCResolveException($"Failed to construct {type.FullName}: it is abstract or an interface, and nothing is registered for it");

            _constructing ??= new HashSet<Type>();
            if (!_constructing.Add(type))
                throw new MvxIoCResolveException($"Failed to construct {type.FullName}: its constructor needs itself (circular dependency)");
            try
            {
                string missing = null;
                foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
                {
                    var parameters = ctor.GetParameters();
                    var unfilled = parameters.FirstOrDefault(p => !CanFill(p));
                    if (unfilled != null)
                    {
                        missing ??= $"{unfilled.ParameterType.Name} {unfilled.Name}";
                        continue;
                    }

                    var args = parameters.Select(Fill).ToArray();
                    try
                    {
                        return ctor.Invoke(args);
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        throw;
                    }
                }

                throw new MvxIoCResolveException(missing == null
                    ? $"Failed to construct {type.FullName}: it has no public constructor"
                    : $"Failed to construct {type.FullName}: no public constructor can be filled (missing {missing})");
            }
            finally
            {
                _constructing.Remove(type);
            }
        }

        private bool CanFill(ParameterInfo parameter)
            => CanResolve(parameter.ParameterType) || parameter.HasDefaultValue || IsConstructible(parameter.ParameterType);

        private object Fill(ParameterInfo parameter)
        {
            if (TryResolve(parameter.ParameterType, out var resolved))
                return resolved;
            if (parameter.HasDefaultValue)
                return parameter.DefaultValue;
            return IoCConstruct(parameter.ParameterType);
        }

        private static bool IsConstructible(Type type)
            => type.IsClass && !type.IsAbstract && !type.IsArray && !type.ContainsGenericParameters
               && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type)
               && type.GetConstructors().Length > 0;

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
            => RegisterType(typeof(TFrom), typeof(TTo));

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
            => Register(typeof(TInterface), () => constructor());

        public void RegisterType(Type from, Type to) => Register(from, () => IoCConstruct(to));

        public void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
            => RegisterSingleton(typeof(TInterface), (object)instance);

        public void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
            => RegisterSingleton(typeof(TInterface), () => (object)constructor());

        public void RegisterSingleton(Type type, object instance) => Register(type, () => instance);

        /// <summary>Lazy singleton: built on first resolve, then the same object every time.</summary>
        public void RegisterSingleton(Type type, Func<object> constructor) => Register(type, Once(constructor));

        /// <summary>
        /// Builds on the first call and keeps the object; a failed build is not kept, so a later
        /// resolve tries again.
        /// </summary>
        internal static Func<object> Once(Func<object> constructor)
        {
            var gate = new object();
            object value = null;
            bool built = false, building = false;
            return () =>
            {
                lock (gate)
                {
                    if (built)
                        return value;
                    if (building)
                        throw new MvxIoCResolveException("Failed to build a singleton: its construction needs itself (circular dependency)");
                    building = true;
                    try
                    {
                        value = constructor();
                        built = true;
                        return value;
                    }
                    finally
                    {
                        building = false;
                    }
                }
            };
        }

        private void Register(Type type, Func<object> factory)
        {
            lock (_lock)
                _factories[type] = factory;
        }
    }

    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensions
    {
        /// <summary>Concrete, non-generic classes with a public constructor (compiler-made ones left out).</summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            return types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                                    && !t.IsDefined(typeof(CompilerGeneratedAttribute), false)
                                    && t.GetConstructors().Length > 0);
        }

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string suffix)
            => types.Where(t => t.Name.EndsWith(suffix, StringComparison.Ordinal));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        /// <summary>Each type becomes one lazy singleton, resolved through every interface it implements.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            var ioc = Mvx.IoCProvider;
            foreach (var pair in pairs)
            {
                var implementation = pair.ImplementationType;
                var instance = MvxIoCProvider.Once(() => ioc.IoCConstruct(implementation));
                foreach (var service in pair.ServiceTypes)
                    ioc.RegisterSingleton(service, instance);
            }
        }
    }
}

namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }

    public class MvxApplication : IMvxApplication
    {
        /// <summary>
        /// Registers this application as IMvxApplication (Setup's part on a device, needed by the
        /// app start's constructor).
        /// </summary>
        public virtual void Initialize()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxApplication>(this);
        }

        /// <summary>Creatable classes of the application's own assembly.</summary>
        protected virtual IEnumerable<Type> CreatableTypes() => GetType().Assembly.CreatableTypes();

        /// <summary>IMvxAppStart becomes a lazy singleton of TMvxAppStart (built by constructor injection).</summary>
        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
        {
            var ioc = Mvx.IoCProvider;
            ioc.RegisterSingleton<IMvxAppStart>(() => ioc.IoCConstruct<TMvxAppStart>());
        }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
        Task StartAsync(object hint = null);
        bool IsStarted { get; }
        void ResetStart();
    }

    /// <summary>
    /// Abstract in MvvmCross; a plain class here because App registers it as a type before the
    /// custom app start replaces that registration. Starting it without an override fails.
    /// </summary>
    public class MvxAppStart : IMvxAppStart
    {
        private int _started;

        public MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        protected IMvxApplication Application { get; }
        protected IMvxNavigationService NavigationService { get; }

        public bool IsStarted => Volatile.Read(ref _started) == 1;

        /// <summary>Blocks until the first view model is shown.</summary>
        public void Start(object hint = null) => StartAsync(hint).GetAwaiter().GetResult();

        /// <summary>Navigates to the first view model once; later calls do nothing until ResetStart.</summary>
        public async Task StartAsync(object hint = null)
        {
            if (Interlocked.Exchange(ref _started, 1) == 1)
                return;
            try
            {
                await NavigateToFirstViewModel(hint);
            }
            catch
            {
                ResetStart();
                throw;
            }
        }

        public void ResetStart() => Interlocked.Exchange(ref _started, 0);

        protected virtual Task NavigateToFirstViewModel(object hint = null)
            => Task.FromException(new InvalidOperationException("MvxAppStart has no first view model: register a custom app start"));
    }

    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property) => RaisePropertyChanged(PropertyName(property));

        public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
            => RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));

        /// <summary>Raised at once on the calling thread (there is no UI thread to move to).</summary>
        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            PropertyChanged?.Invoke(this, changedArgs);
            return Task.CompletedTask;
        }

        /// <summary>An empty property name: every property changed.</summary>
        public Task RaiseAllPropertiesChanged() => RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        private static string PropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("Expected a property expression such as () => Name", nameof(property));
        }
    }

    /// <summary>Watches a task; its failure goes to onException (or standard error), never to the caller.</summary>
    public sealed class MvxNotifyTask : INotifyPropertyChanged
    {
        private MvxNotifyTask(Task task, Action<Exception> onException)
        {
            Task = task;
            TaskCompleted = Watch(task, onException);
        }

        public static MvxNotifyTask Create(Func<Task> asyncAction, Action<Exception> onException = null)
        {
            Task task;
            try
            {
                task = asyncAction();
            }
            catch (Exception e)
            {
                task = Task.FromException(e);
            }
            return new MvxNotifyTask(task, onException);
        }

        public static MvxNotifyTask Create(Task task, Action<Exception> onException = null) => new MvxNotifyTask(task, onException);

        public event PropertyChangedEventHandler PropertyChanged;

        public Task Task { get; }
        /// <summary>Completes when Task does, and never faults.</summary>
        public Task TaskCompleted { get; }
        public bool IsCompleted => Task.IsCompleted;
        public bool IsNotCompleted => !Task.IsCompleted;
        public bool IsSuccessfullyCompleted => Task.Status == TaskStatus.RanToCompletion;
        public bool IsCanceled => Task.IsCanceled;
        public bool IsFaulted => Task.IsFaulted;
        public AggregateException Exception => Task.Exception;
        public Exception InnerException => Exception?.InnerException;
        public string ErrorMessage => InnerException?.Message;

        private async Task Watch(Task task, Action<Exception> onException)
        {
            try
            {
                await task;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                if (onException != null)
                    onException(e);
                else
                    Console.Error.WriteLine($"MvxNotifyTask: unhandled {e.GetType().Name}: {e.Message}");
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }

    public interface IMvxViewModel
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);
        void Prepare();
        Task Initialize();
        MvxNotifyTask InitializeTask { get; set; }
    }

    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public interface IMvxViewModelResult<TResult> : IMvxViewModel
    {
    }

    public interface IMvxViewModel<TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult>
    {
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public virtual void ViewCreated() { }
        public virtual void ViewAppearing() { }
        public virtual void ViewAppeared() { }
        public virtual void ViewDisappearing() { }
        public virtual void ViewDisappeared() { }
        public virtual void ViewDestroy(bool viewFinishing = true) { }
        public virtual void Prepare() { }
        public virtual Task Initialize() => Task.CompletedTask;
        public MvxNotifyTask InitializeTask { get; set; }
    }

    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    public abstract class MvxViewModelResult<TResult> : MvxViewModel, IMvxViewModelResult<TResult>
    {
    }

    public abstract class MvxViewModel<TParameter, TResult> : MvxViewModelResult<TResult>, IMvxViewModel<TParameter, TResult>
    {
        public abstract void Prepare(TParameter parameter);
    }

    public abstract class MvxNavigationViewModel : MvxViewModel
    {
        private ILogger _log;

        protected MvxNavigationViewModel(ILoggerFactory loggerFactory, IMvxNavigationService navigationService)
        {
            LoggerFactory = loggerFactory;
            NavigationService = navigationService;
        }

        protected virtual IMvxNavigationService NavigationService { get; }
        protected virtual ILoggerFactory LoggerFactory { get; }
        protected virtual ILogger Log => _log ??= LoggerFactory?.CreateLogger(GetType().Name);
    }

    public abstract class MvxNavigationViewModel<TParameter> : MvxNavigationViewModel, IMvxViewModel<TParameter>
    {
        protected MvxNavigationViewModel(ILoggerFactory loggerFactory, IMvxNavigationService navigationService)
            : base(loggerFactory, navigationService)
        {
        }

        public abstract void Prepare(TParameter parameter);
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param) where TViewModel : IMvxViewModel<TParameter, TResult>;
        Task<bool> Navigate(Type viewModelType);
        Task<bool> Close(IMvxViewModel viewModel);
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);
    }

    /// <summary>
    /// Shows view models as a device would: builds one through Mvx.IoCProvider (constructor
    /// injection), calls Prepare() and Prepare(parameter), awaits Initialize (a failure there is
    /// reported on standard error and kept in InitializeTask, as MvvmCross does), then ViewCreated,
    /// ViewAppearing, ViewAppeared, and raises Shown. The view model that was in front gets
    /// ViewDisappearing/ViewDisappeared and becomes the new one's opener.
    /// Close gives ViewDisappearing/ViewDisappeared (if in front) and ViewDestroy(true), raises
    /// Closed, and also closes the view models opened from it (newest first). The opener comes back
    /// to the front with ViewAppearing/ViewAppeared, then a waiting Navigate&lt;VM,P,R&gt; gets the
    /// result (default on a plain Close).
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        private sealed class Entry
        {
            public IMvxViewModel Opener;
            public readonly TaskCompletionSource<object> Result = new TaskCompletionSource<object>();
            public bool HasResult;
            public object Value;
        }

        private readonly object _lock = new object();
        private readonly List<IMvxViewModel> _open = new List<IMvxViewModel>();
        private readonly Dictionary<IMvxViewModel, Entry> _entries = new Dictionary<IMvxViewModel, Entry>(ReferenceEqualityComparer.Instance);
        private IMvxViewModel _current;
        private int _opening;

        /// <summary>Host hook: a view model is being created and initialised, not shown yet.</summary>
        public bool Opening => Volatile.Read(ref _opening) > 0;

        /// <summary>Host hook: a view model was shown (after ViewAppeared).</summary>
        public event Action<IMvxViewModel> Shown;

        /// <summary>Host hook: a view model was closed (after ViewDestroy).</summary>
        public event Action<IMvxViewModel> Closed;

        /// <summary>Host hook: the open view models, oldest first.</summary>
        public IReadOnlyList<IMvxViewModel> OpenViewModels
        {
            get
            {
                lock (_lock)
                    return _open.ToArray();
            }
        }

        /// <summary>Host hook: the view model in front (the last shown, or the one brought to front).</summary>
        public IMvxViewModel Current
        {
            get
            {
                lock (_lock)
                    return _current;
            }
        }

        /// <summary>
        /// Host hook: puts an open view model in front (switching tabs, or its view coming back
        /// after a screen that covered it, such as the scanner). The one that was in front gets
        /// ViewDisappearing/ViewDisappeared; this one gets ViewAppearing/ViewAppeared, even if it
        /// was already in front. False if it is not open.
        /// </summary>
        public bool BringToFront(IMvxViewModel viewModel)
        {
            IMvxViewModel previous;
            lock (_lock)
            {
                if (viewModel == null || !_entries.ContainsKey(viewModel))
                    return false;
                previous = _current;
                _current = viewModel;
            }

            if (previous != null && !ReferenceEquals(previous, viewModel))
            {
                previous.ViewDisappearing();
                previous.ViewDisappeared();
            }
            viewModel.ViewAppearing();
            viewModel.ViewAppeared();
            return true;
        }

        public async Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel
        {
            await Show(typeof(TViewModel), null);
            return true;
        }

        public async Task<bool> Navigate(Type viewModelType)
        {
            await Show(viewModelType, null);
            return true;
        }

        public async Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
        {
            await Show(typeof(TViewModel), vm => ((IMvxViewModel<TParameter>)vm).Prepare(param));
            return true;
        }

        /// <summary>Shows the view model, then completes when it is closed: with its result, or default.</summary>
        public async Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param) where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var entry = await Show(typeof(TViewModel), vm => ((IMvxViewModel<TParameter>)vm).Prepare(param));
            var value = await entry.Result.Task;
            return value is TResult result ? result : default;
        }

        public Task<bool> Close(IMvxViewModel viewModel) => Task.FromResult(CloseCore(viewModel, false, null));

        public Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result)
            => Task.FromResult(CloseCore(viewModel, true, result));

        private async Task<Entry> Show(Type viewModelType, Action<IMvxViewModel> prepareWithParameter)
        {
            Interlocked.Increment(ref _opening);
            try
            {
                return await ShowCore(viewModelType, prepareWithParameter);
            }
            finally
            {
                Interlocked.Decrement(ref _opening);
            }
        }

        private async Task<Entry> ShowCore(Type viewModelType, Action<IMvxViewModel> prepareWithParameter)
        {
            if (viewModelType == null || !typeof(IMvxViewModel).IsAssignableFrom(viewModelType))
                throw new ArgumentException($"{viewModelType?.FullName} is not a view model", nameof(viewModelType));

            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            viewModel.Prepare();
            prepareWithParameter?.Invoke(viewModel);
            viewModel.InitializeTask = MvxNotifyTask.Create(
                () => viewModel.Initialize(),
                e => Console.Error.WriteLine($"{viewModelType.Name}.Initialize failed: {e.GetType().Name}: {e.Message}"));
            await viewModel.InitializeTask.TaskCompleted;

            var entry = new Entry();
            IMvxViewModel previous;
            lock (_lock)
            {
                previous = _current;
                entry.Opener = previous;
                _open.Add(viewModel);
                _entries[viewModel] = entry;
                _current = viewModel;
            }

            if (previous != null)
            {
                previous.ViewDisappearing();
                previous.ViewDisappeared();
            }
            viewModel.ViewCreated();
            viewModel.ViewAppearing();
            viewModel.ViewAppeared();

            bool stillOpen;
            lock (_lock)
                stillOpen = _entries.ContainsKey(viewModel);
            if (stillOpen)
                Shown?.Invoke(viewModel);
            return entry;
        }

        private bool CloseCore(IMvxViewModel viewModel, bool hasResult, object result)
        {
            List<IMvxViewModel> closing;
            List<Entry> closedEntries;
            IMvxViewModel front, newFront = null;
            lock (_lock)
            {
                if (viewModel == null || !_entries.TryGetValue(viewModel, out var entry))
                    return false;
                if (hasResult)
                {
                    entry.HasResult = true;
                    entry.Value = result;
                }

                closing = _open.Where(x => ReferenceEquals(x, viewModel) || OpenedFrom(x, viewModel)).Reverse().ToList();
                closedEntries = closing.Select(x => _entries[x]).ToList();
                foreach (var x in closing)
                {
                    _open.Remove(x);
                    _entries.Remove(x);
                }

                front = _current;
                if (front != null && closing.Contains(front))
                {
                    _current = entry.Opener != null && _entries.ContainsKey(entry.Opener) ? entry.Opener : _open.LastOrDefault();
                    newFront = _current;
                }
                else
                {
                    front = null;
                }
            }

            foreach (var x in closing)
            {
                if (ReferenceEquals(x, front))
                {
                    x.ViewDisappearing();
                    x.ViewDisappeared();
                }
                x.ViewDestroy(true);
                Closed?.Invoke(x);
            }

            if (newFront != null)
            {
                newFront.ViewAppearing();
                newFront.ViewAppeared();
            }

            foreach (var closed in closedEntries)
                closed.Result.TrySetResult(closed.HasResult ? closed.Value : null);
            return true;
        }

        // Caller holds _lock.
        private bool OpenedFrom(IMvxViewModel viewModel, IMvxViewModel ancestor)
        {
            var opener = _entries.TryGetValue(viewModel, out var entry) ? entry.Opener : null;
            while (opener != null)
            {
                if (ReferenceEquals(opener, ancestor))
                    return true;
                opener = _entries.TryGetValue(opener, out entry) ? entry.Opener : null;
            }
            return false;
        }
    }
}

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute();
        bool CanExecute();
    }

    public interface IMvxCommand<T> : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute(T parameter);
        bool CanExecute(T parameter);
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
        bool IsRunning { get; }
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
        bool IsRunning { get; }
    }

    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>A bound parameter converted to T (e.g. the text "3" for an int command).</summary>
        protected static T ConvertParameter<T>(object parameter)
        {
            if (parameter is T value)
                return value;
            if (parameter == null)
                return default;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum)
                return (T)(parameter is string text ? Enum.Parse(target, text, true) : Enum.ToObject(target, parameter));
            return (T)System.Convert.ChangeType(parameter, target, CultureInfo.InvariantCulture);
        }
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute() => _canExecute?.Invoke() ?? true;
        public bool CanExecute(object parameter) => CanExecute();

        public void Execute()
        {
            if (CanExecute())
                _execute();
        }

        public void Execute(object parameter) => Execute();
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => _canExecute?.Invoke(parameter) ?? true;
        public bool CanExecute(object parameter) => CanExecute(ConvertParameter<T>(parameter));

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
                _execute(parameter);
        }

        public void Execute(object parameter) => Execute(ConvertParameter<T>(parameter));
    }

    /// <summary>
    /// Runs until the first await on the caller's thread. Without allowConcurrentExecutions a run
    /// started while one is going does nothing. Execute (fire and forget) reports a failure on
    /// standard error; ExecuteAsync passes it to the awaiting caller. ExecuteAsync(object) is on
    /// every async command (host hook: await any of them with a bound parameter, converted to T).
    /// </summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly bool _allowConcurrentExecutions;
        private int _running;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => Volatile.Read(ref _running) > 0;

        public abstract Task ExecuteAsync(object parameter = null);

        protected bool NotBlockedByRun => _allowConcurrentExecutions || !IsRunning;

        protected async Task RunAsync(Func<Task> action)
        {
            if (Interlocked.Increment(ref _running) > 1 && !_allowConcurrentExecutions)
            {
                Interlocked.Decrement(ref _running);
                return;
            }
            RaiseCanExecuteChanged();
            try
            {
                await action();
            }
            finally
            {
                Interlocked.Decrement(ref _running);
                RaiseCanExecuteChanged();
            }
        }

        protected static void Observe(Task task)
        {
            task.ContinueWith(
                t => Console.Error.WriteLine($"Command failed: {t.Exception?.InnerException?.GetType().Name}: {t.Exception?.InnerException?.Message}"),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute() => NotBlockedByRun && (_canExecute?.Invoke() ?? true);
        public bool CanExecute(object parameter) => CanExecute();

        public override Task ExecuteAsync(object parameter = null) => (_canExecute?.Invoke() ?? true) ? RunAsync(_execute) : Task.CompletedTask;

        public void Execute() => Observe(ExecuteAsync());
        public void Execute(object parameter) => Observe(ExecuteAsync(parameter));
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => NotBlockedByRun && (_canExecute?.Invoke(parameter) ?? true);
        public bool CanExecute(object parameter) => CanExecute(ConvertParameter<T>(parameter));

        public Task ExecuteAsync(T parameter)
            => (_canExecute?.Invoke(parameter) ?? true) ? RunAsync(() => _execute(parameter)) : Task.CompletedTask;

        public override Task ExecuteAsync(object parameter = null) => ExecuteAsync(ConvertParameter<T>(parameter));

        public void Execute(T parameter) => Observe(ExecuteAsync(parameter));
        public void Execute(object parameter) => Observe(ExecuteAsync(ConvertParameter<T>(parameter)));
    }
}

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }

    /// <summary>Disposing it unsubscribes.</summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private Action _unsubscribe;

        public MvxSubscriptionToken(Guid id, Action unsubscribe)
        {
            Id = id;
            _unsubscribe = unsubscribe;
        }

        public Guid Id { get; }

        public void Dispose() => Interlocked.Exchange(ref _unsubscribe, null)?.Invoke();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
        bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
        int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
    }

    /// <summary>
    /// Delivers on the publishing thread to the subscribers of the message's own type. A
    /// subscription is held strongly until Unsubscribe or the token's Dispose (MvvmCross holds it
    /// weakly, dropping it once the token is collected).
    /// </summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly object _lock = new object();
        private readonly Dictionary<Type, Dictionary<Guid, Action<MvxMessage>>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Action<MvxMessage>>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));
            var id = Guid.NewGuid();
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var forType))
                    _subscriptions[typeof(TMessage)] = forType = new Dictionary<Guid, Action<MvxMessage>>();
                forType[id] = message => deliveryAction((TMessage)message);
            }
            return new MvxSubscriptionToken(id, () => Remove(typeof(TMessage), id));
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage
        {
            if (token != null)
                Remove(typeof(TMessage), token.Id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            Action<MvxMessage>[] receivers;
            lock (_lock)
                receivers = _subscriptions.TryGetValue(message.GetType(), out var forType) ? forType.Values.ToArray() : new Action<MvxMessage>[0];
            foreach (var receive in receivers)
                receive(message);
        }

        public bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage => CountSubscriptionsFor<TMessage>() > 0;

        public int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            lock (_lock)
                return _subscriptions.TryGetValue(typeof(TMessage), out var forType) ? forType.Count : 0;
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_lock)
                if (_subscriptions.TryGetValue(messageType, out var forType))
                    forType.Remove(id);
        }
    }
}

namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
        string GetText(string namespaceKey, string typeKey, string name, params object[] formatArgs);
        bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name);
    }

    public interface IMvxLanguageBinder
    {
        string GetText(string entryKey);
        string GetText(string entryKey, params object[] formatArgs);
    }

    /// <summary>Reads texts through the IMvxTextProvider registered in Mvx.IoCProvider.</summary>
    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        private readonly string _namespaceName;
        private readonly string _typeName;

        public MvxLanguageBinder(string namespaceName = null, string typeName = null)
        {
            _namespaceName = namespaceName;
            _typeName = typeName;
        }

        public string GetText(string entryKey) => Mvx.IoCProvider.Resolve<IMvxTextProvider>().GetText(_namespaceName, _typeName, entryKey);

        public string GetText(string entryKey, params object[] formatArgs) => string.Format(GetText(entryKey), formatArgs);
    }
}

namespace MvvmCross.Plugin.ResxLocalization
{
    /// <summary>Texts by key from a .resx resource; the namespace and type keys are not used.</summary>
    public class MvxResxTextProvider : IMvxTextProvider
    {
        private readonly ResourceManager _resourceManager;

        public MvxResxTextProvider(ResourceManager resourceManager)
        {
            _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
        }

        /// <summary>Culture to read; null means the current UI culture.</summary>
        public CultureInfo CurrentLanguage { get; set; }

        /// <summary>Throws KeyNotFoundException when the resource has no such key.</summary>
        public string GetText(string namespaceKey, string typeKey, string name)
        {
            if (TryGetText(out var text, namespaceKey, typeKey, name))
                return text;
            throw new KeyNotFoundException($"No text for key '{name}' in {_resourceManager.BaseName}");
        }

        public string GetText(string namespaceKey, string typeKey, string name, params object[] formatArgs)
            => string.Format(GetText(namespaceKey, typeKey, name), formatArgs);

        public bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name)
        {
            textValue = name == null ? null : _resourceManager.GetString(name, CurrentLanguage ?? CultureInfo.CurrentUICulture);
            return textValue != null;
        }
    }
}

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value == null ? default : (TFrom)value, targetType, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => ConvertBack(value == null ? default : (TTo)value, targetType, parameter, culture);

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException($"{GetType().Name} does not convert");

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException($"{GetType().Name} does not convert back");
    }
}
