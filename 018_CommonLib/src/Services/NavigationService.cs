/*
 * Keeps navigation history for the Main and Dialog regions, each a Region holding a current
 * context plus back and forward stacks of NavigationContext entries. Every move goes through the
 * public NavigateTo, which builds a fresh view model with the injected factory and replaces the
 * region's current context. It then notifies the view models being left and entered when they
 * implement INavigationAware, raises OnNavigationEvent and reports success or failure to an
 * optional callback. Back and forward moves rearrange the stacks only inside that callback, so
 * history changes only after a successful move.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonLib.Services
{
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Seeded with Main and Dialog in the constructor; looking up a key that is not present
        /// throws KeyNotFoundException from the dictionary indexer.
        /// </summary>
        private readonly Dictionary<RegionType, Region> _regions;
        /// <summary>
        /// Maps a view model type to an instance; every view model this service shows is built
        /// through it, by way of InvokeViewModel.
        /// </summary>
        private readonly Func<Type, AbstractBaseViewModel> _viewModelFactory;
       
        public NavigationService(Func<Type, AbstractBaseViewModel> viewModelFactory)
        {
            _viewModelFactory = viewModelFactory;
            _regions = new()
            {
                [RegionType.Main] = new(),
                [RegionType.Dialog] = new()
            };
        }

        public event EventHandler<NavigationContext>? OnNavigationEvent;

        public bool CanNavigateBack(RegionType regionType = RegionType.Main)
        {
            return _regions[regionType].CanNavigateBack;
        }

        public bool CanNavigateForward(RegionType regionType = RegionType.Main)
        {
            return _regions[regionType].CanNavigateForward;
        }

        public void InitNavigationContext(NavigationAwareViewModel viewModel, RegionType regionType = RegionType.Main)
        {
            InitNavigationContext(viewModel, null, regionType);
        }

        /// <summary>
        /// Overwrites the region's current context with the given instance and does not push the
        /// old one. It builds nothing, raises no event and calls neither OnNavigatedFrom nor
        /// OnNavigatedTo.
        /// </summary>
        public void InitNavigationContext(NavigationAwareViewModel viewModel, NavigationParameters? navigationParameters,   RegionType  regionType = RegionType.Main)
        {
            _regions[regionType].CurrentNavigationContext = new NavigationContext
            {
                ViewModel = viewModel,
                NavigationParameters = navigationParameters,
                RegionType = regionType
            };
        }

        public void NavigateBack(RegionType regionType = RegionType.Main)
        {
            var region = this._regions[regionType];
            // Does nothing when the back stack is empty.
            if (region.CanNavigateBack)
            {
                // Peek rather than Pop, so the entry stays on the stack if NavigateTo reports
                // failure.
                var context = region.BackStack.Peek();
                // Captured before NavigateTo replaces the current context, so the callback can
                // still push the screen being left.
                var current = region.CurrentNavigationContext;
                // NavigateTo builds a fresh instance of the stored type. On success the screen being
                // left goes to the forward stack, and this entry leaves the back stack and becomes
                // the current context, holding the fresh instance shown.
                this.NavigateTo(context.ViewModel.GetType(), context.NavigationParameters, (navigationSuccessful) =>
                {
                    if (navigationSuccessful && region.CurrentNavigationContext != null)
                    {
                        region.ForwardStack.Push(current);
                        region.BackStack.Pop();
                        context.ViewModel = region.CurrentNavigationContext.ViewModel;
                        region.CurrentNavigationContext = context;
                    }

                }, NavigationType.BACKWARD, regionType);
            }
        }
        public void NavigateBack(Type viewModelType, RegionType regionType = RegionType.Main)
        {
            Region region = this._regions[regionType];
            if (region.CanNavigateBack)
            {
                // Stack.ToArray lists entries top first, so index 0 is the most recent entry and
                // FindIndex picks the nearest match of the type.
                var stack = region.BackStack.ToArray();
                int index = Array.FindIndex(stack, navigationContext =>
                {
                    return navigationContext.ViewModel.GetType() == viewModelType;
                });
                // With no entry of that type, a warning is logged and the region is left
                // unchanged.
                if (index == -1)
                {
                    NLogger.Warn(string.Empty, "No index found when navigating back.", 70);
                    return;
                }

                var context = stack[index];
                var current = region.CurrentNavigationContext;
                // WalkNav reads "index" to find the same entry; the stored entry's own parameters
                // follow it, so the screen is built with them and they are kept.
                var navigationParameters = new NavigationParameters {
                    { "index", index }
                };
                foreach (var parameter in context.NavigationParameters ?? []) navigationParameters.Add(parameter.Key, parameter.Value);
                this.NavigateTo(context.ViewModel.GetType(), navigationParameters, (navigationSuccessful) =>
                {
                    if (navigationSuccessful && region.CurrentNavigationContext != null)
                    {
                        // The screen being left and the index entries above the target go to the
                        // forward stack, and the target leaves the back stack. Example: with back
                        // stack C, B, A (top first), current D and target B, index is 1, so D and
                        // then C go to the forward stack.
                        region.ForwardStack.Push(current);
                        int i = 0;
                        while (i < index)
                        {
                            region.ForwardStack.Push(region.BackStack.Pop());
                            i++;
                        }
                        // After the loop the target is on top of the back stack, so this Pop
                        // removes exactly the target.
                        region.BackStack.Pop();
                        // The stored entry keeps its own original parameters but takes the freshly
                        // built instance, so the "index" value does not stay in history.
                        context.ViewModel = region.CurrentNavigationContext.ViewModel;
                        region.CurrentNavigationContext = context;
                    }
                }, NavigationType.BACKWARD_INDEXED, regionType);
            }
        }

        public void NavigateForward(RegionType regionType = RegionType.Main)
        {
            Region region = this._regions[regionType];
            // Mirrors NavigateBack: the top forward entry is rebuilt, and on success the screen
            // being left goes to the back stack.
            if (region.CanNavigateForward)
            {
                NavigationContext context = region.ForwardStack.Peek();
                NavigationContext current = region.CurrentNavigationContext;
                this.NavigateTo(context.ViewModel.GetType(), context.NavigationParameters, (navigationSuccessful) =>
                {
                    if (navigationSuccessful && region.CurrentNavigationContext != null)
                    {
                        region.BackStack.Push(current);
                        region.ForwardStack.Pop();
                        context.ViewModel = region.CurrentNavigationContext.ViewModel;
                        region.CurrentNavigationContext = context;
                    }
                }, NavigationType.FORWARD, regionType);
            }
        }

        /// <summary>
        /// Rebuilds from a stored context by passing its view model type and parameters to the
        /// public overload.
        /// </summary>
        private void NavigateTo(NavigationContext context, Action<bool>? navCallback, NavigationType navigationType, RegionType regionType)
        {
            this.NavigateTo(context.ViewModel.GetType(), context.NavigationParameters, navCallback, navigationType, regionType);
        }

        public void NavigateTo(Type viewModelType, NavigationParameters? navigationParameters = null, Action<bool>? navCallback = null, NavigationType navType = NavigationType.NEW, RegionType regionType = RegionType.Main)
        {
            try
            {
                Region region = this._regions[regionType];
                AbstractBaseViewModel viewModel;
                // BACKWARD and FORWARD ignore viewModelType and rebuild the type on top of the
                // matching stack. BACKWARD_INDEXED rebuilds the back entry at the "index"
                // parameter, and NEW and INITIAL build viewModelType itself.
                switch (navType)
                {
                    case NavigationType.BACKWARD:
                        viewModel = WalkNav(region.BackStack);
                        break;
                    case NavigationType.FORWARD:
                        viewModel = WalkNav(region.ForwardStack);
                        break;
                    case NavigationType.BACKWARD_INDEXED:
                        viewModel = WalkNav(region.BackStack, navigationParameters);
                        break;
                    case NavigationType.NEW:
                        viewModel = this.InvokeViewModel(viewModelType);
                        break;
                    case NavigationType.INITIAL:
                        viewModel = this.InvokeViewModel(viewModelType);
                        break;
                    default:
                        throw new InvalidOperationException("Navigation type not supported.");
                }

                // A null from the factory becomes an exception here, which the catch below turns
                // into a failed callback.
                var resolvedViewModel = viewModel ?? throw new InvalidOperationException("No viewmodel returned when invoking type for navigation. Navigation type: " + viewModelType.FullName);
                NavigationContext context = new NavigationContext
                {
                    NavigationParameters = navigationParameters,
                    ViewModel = resolvedViewModel,
                    NavigationType = navType,
                    RegionType = regionType
                };
                // Only NEW pushes the current screen and clears the forward stack, so going
                // somewhere new drops forward history. INITIAL pushes nothing, and back and
                // forward moves leave the stacks to their callbacks.
                if (navType == NavigationType.NEW && region.CurrentNavigationContext != null)
                {
                    region.BackStack.Push(region.CurrentNavigationContext);
                    region.ForwardStack.Clear();
                }

                // With no current context, as on a fresh or cleared region, the new context is set
                // without any OnNavigatedFrom call.
                if (region.CurrentNavigationContext == null)
                {
                    region.CurrentNavigationContext = context;
                }
                else
                {
                    // Only a screen being left that implements INavigationAware hears of it; the
                    // current context is replaced either way.
                    if (region.CurrentNavigationContext.ViewModel is INavigationAware aware)
                    {
                        aware.OnNavigatedFrom(context);
                    }
                    region.CurrentNavigationContext = context;
                }

                // Handlers run before OnNavigatedTo and before the callback, so during a back or
                // forward move they see the new current context while the stacks are not yet
                // rearranged.
                this.OnNavigationEvent?.Invoke(this, context);
                if (resolvedViewModel is INavigationAware enteredAware)
                {
                    enteredAware.OnNavigatedTo(context);
                }
                if (navCallback == null)
                {
                    return;
                }

                navCallback(true);
            }
            catch (Exception exception)
            {
                NLogger.Error(string.Empty, exception, "Navigation failed when navigation to viewmodel: ", 173);
                if (navCallback == null)
                {
                    return;
                }

                navCallback(false);
            }
        }

        public AbstractBaseViewModel InvokeViewModel(Type viewModelType)
        {
            return _viewModelFactory.Invoke(viewModelType);
        }

        /// <summary>
        /// Replaces the whole Region, so the current context and both stacks are dropped without
        /// notifying any view model.
        /// </summary>
        public void ClearNavigationHistory(RegionType regionType = RegionType.Main)
        {
            this._regions[regionType] = new Region();
        }

        private AbstractBaseViewModel WalkNav(Stack<NavigationContext> stack)
        {
            // Peek throws on an empty stack; NavigateTo catches that and reports failure.
            NavigationContext context = stack.Peek();
            return InvokeViewModel(context.ViewModel.GetType());
              
        }
        private AbstractBaseViewModel WalkNav(Stack<NavigationContext> stack, NavigationParameters? navigationParameters)
        {
            int index = 0;
            // Index defaults to 0, the top entry, when the parameters are null or the value is not
            // an int. An index past the end throws, and NavigateTo reports failure.
            if (navigationParameters?["index"] is int parameterIndex)
            {
                index = parameterIndex;
            }

            NavigationContext context = stack.ToArray()[index];
            return InvokeViewModel(context.ViewModel.GetType());

        }
    }
}
