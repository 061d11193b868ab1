/*
 * Base for view models that raise PropertyChanged so bound views refresh; setters call
 * RaiseAndSetIfChanged or OnPropertyChanged, and subclasses override ViewModelFocus to take focus.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommonLib.Utils;

namespace CommonLib.ViewModels
{
    public abstract class AbstractBaseViewModel : INotifyPropertyChanged
    {
        protected AbstractBaseViewModel()
        {
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanged(string? propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected T RaiseAndSetIfChanged<T>(ref T backingField, T newValue, [CallerMemberName] string? propertyName = null)
        {
            // With [CallerMemberName], the calling property's name fills this in; an explicit null
            // or empty name throws before any change.
            ArgumentException.ThrowIfNullOrEmpty(propertyName);

            // Equal values return early without notifying, so setting 5 over 5 raises nothing.
            if (EqualityComparer<T>.Default.Equals(backingField, newValue)) return newValue;
            backingField = newValue;
            OnPropertyChanged(propertyName);
            return backingField;
        }

        /// <summary>
        ///     Call this function to allow the current view to focus itself at any time.
        /// </summary>
        public virtual void ViewModelFocus()
        {
        }
    }
}
