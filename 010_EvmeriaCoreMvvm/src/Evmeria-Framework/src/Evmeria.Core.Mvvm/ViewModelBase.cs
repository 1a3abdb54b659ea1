using System;
using System.Threading.Tasks;

namespace Evmeria.Core.Mvvm
{
    /// <summary>
    /// Base ViewModel of an Evmeria page
    /// </summary>
    public abstract class ViewModelBase : BindableBase
    {

        #region Fields

        private const string ViewModelSubfix = "Model";
        private bool _isBusy;
        private bool _isProcessing;
        private bool _viewDisplayed;
        private string _title = string.Empty;
        private string _viewName = string.Empty;

        #endregion
        #region Life Cycle
        /// <summary>
        /// When navigating to a page, will recieve the navigation parameters passed to it
        /// </summary>
        public virtual void NavigateParameters(INavigationParameters navigationParameters) { }

        /// <summary>
        /// When navigating back to a page (popping a page from the stack), the navigation results are passed back to the ViewModel
        /// </summary>
        public virtual async Task NavigationBack(INavigationParameters navigationParameters) => await Task.Delay(1);
        #endregion

        #region Methods
        /// <summary>
        /// Wrappes awaited task in IsBusy flag to avoid reentrancy
        /// </summary>
        public async Task ExcecuteFuncAsync(Func<Task> execute, Action<Exception>? errorHandler = null, Action? finallyHandler = null)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                await execute();
            }
            catch (Exception ex)
            {
                errorHandler?.Invoke(ex);
            }
            finally
            {
                finallyHandler?.Invoke();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Wrappes awaited task to avoid reentrancy using specified busy flags handlers
        /// </summary>
        protected async Task ExcecuteFuncAsync(Func<Task> execute, Action<bool> onSetBusy, Func<bool> onGetBusy, Action<Exception>? errorHandler = null, Action? finallyHandler = null)
        {
            if (onGetBusy())
                return;

            onSetBusy(true);
            try
            {
                await execute();
            }
            catch (Exception ex)
            {
                errorHandler?.Invoke(ex);
            }
            finally
            {
                finallyHandler?.Invoke();
                onSetBusy(false);
            }
        }

        /// <summary>
        /// Wrappes awaited task in IsBusy flag to avoid reentrancy
        /// </summary>
        protected async Task<TResult?> ExcecuteFuncAsync<TResult>(Func<Task<TResult>> execute, Func<Exception, TResult?>? errorHandler = null, Action? finallyHandler = null)
        {
            if (IsBusy)
                return default;

            IsBusy = true;
            try
            {
                return await execute();
            }
            catch (Exception ex)
            {
                if (errorHandler != null)
                    return errorHandler(ex);
            }
            finally
            {
                finallyHandler?.Invoke();
                IsBusy = false;
            }

            return default;
        }

        /// <summary>
        /// Wrappes awaited task to avoid reentrancy using specified busy flags handlers
        /// </summary>
        protected async Task<TResult?> ExcecuteFuncAsync<TResult>(Func<Task<TResult>> execute, Action<bool> onSetBusy, Func<bool> onGetBusy, Func<Exception, TResult?>? errorHandler = null, Action? finallyHandler = null)
        {
            if (onGetBusy())
                return default;

            onSetBusy(true);
            try
            {
                return await execute();
            }
            catch (Exception ex)
            {
                if (errorHandler != null)
                    return errorHandler(ex);
            }
            finally
            {
                finallyHandler?.Invoke();
                onSetBusy(false);
            }

            return default;
        }

        /// <summary>
        /// Wrappes task in IsBusy flag to avoid reentrancy
        /// </summary>
        protected TResult? ExcecuteFunc<TResult>(Func<TResult> execute, Func<Exception, TResult?>? errorHandler = null, Action? finallyHandler = null)
        {
            if (IsBusy)
                return default;

            IsBusy = true;
            try
            {
                return execute();
            }
            catch (Exception ex)
            {
                if (errorHandler != null)
                    return errorHandler(ex);
            }
            finally
            {
                finallyHandler?.Invoke();
                IsBusy = false;
            }

            return default;
        }

        /// <summary>
        /// Wrappes task to avoid reentrancy using specified busy flags handlers
        /// </summary>
        protected TResult? ExcecuteFunc<TResult>(Func<TResult> execute, Action<bool> onSetBusy, Func<bool> onGetBusy, Func<Exception, TResult?>? errorHandler = null, Action? finallyHandler = null)
        {
            if (onGetBusy())
                return default;

            onSetBusy(true);
            try
            {
                return execute();
            }
            catch (Exception ex)
            {
                if (errorHandler != null)
                    return errorHandler(ex);
            }
            finally
            {
                finallyHandler?.Invoke();
                onSetBusy(false);
            }

            return default;
        }

        /// <summary>
        /// Wrappes task to avoid reentrancy using specified busy flags handlers
        /// </summary>
        protected void ExcecuteFunc(Action execute, Action<bool> onSetBusy, Func<bool> onGetBusy, Action<Exception>? errorHandler = null, Action? finallyHandler = null)
        {
            if (onGetBusy())
                return;

            onSetBusy(true);
            try
            {
                execute();
            }
            catch (Exception ex)
            {
                if (errorHandler != null)
                    errorHandler(ex);
            }
            finally
            {
                finallyHandler?.Invoke();
                onSetBusy(false);
            }
        }

        protected void ExcecuteFunc(Action execute, Action<Exception>? errorHandler = null, Action? finallyHandler = null)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                execute();
            }
            catch (Exception ex)
            {
                if (errorHandler != null)
                    errorHandler(ex);
            }
            finally
            {
                finallyHandler?.Invoke();
                IsBusy = false;
            }
        }


        /// <summary>
        /// Called when the view is added to the view stack (usually during navigation process)
        /// </summary>
        public virtual async Task OnViewAppearingAsync()
            => await Task.Run(() => ViewDisplayed = true);

        /// <summary>
        /// Called when the view is removed from the view stack (usually to close the view or return to the navigation root)
        /// </summary>
        public virtual async Task OnViewDisappearingAsync()
            => await Task.Run(() => ViewDisplayed = false);

        /// <summary>
        /// Called whenever the layout of the view has changed (sizes and orientation)
        /// </summary>
        public virtual async Task OnViewLayoutChangedAsync() => await Task.Delay(1);

        /// <summary>
        /// Said when the view is about to be closed from an internal source
        /// </summary>
        public virtual async Task OnViewClosingAsync() => await Task.Delay(1);        

        #endregion

        #region Properties
        /// <summary>
        /// Whether the view model has a task running
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        /// <summary>
        /// Whether the view model has a task running
        /// </summary>
        public bool IsProcessing
        {
            get => _isProcessing;
            set => SetProperty(ref _isProcessing, value);
        }

        /// <summary>
        /// The title of the page
        /// </summary>
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// Indicates whether the view is added to the view display list
        /// </summary>
        public bool ViewDisplayed
        {
            get => _viewDisplayed;
            set => SetProperty(ref _viewDisplayed, value);
        }

        /// <summary>
        /// Gets the view name from its view model, removing the tailing "Model" in its name
        /// </summary>
        public string ViewName
        {
            get
            {
                if (_viewName == string.Empty)
                {
                    string vmName = GetType().Name;

                    // Remove Model from the viewmodel class name
                    if (vmName.EndsWith(ViewModelSubfix))
                        _viewName = vmName.Substring(0, vmName.LastIndexOf(ViewModelSubfix));
                    else
                        _viewName = vmName;
                }

                return _viewName;
            }
        }

        #endregion
    }
}
