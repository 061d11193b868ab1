using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using BrailleReaderLib.Helpers;
using UserControl = System.Windows.Controls.UserControl;

namespace BrailleReaderLib.Views
{
    /// <summary>
    /// Interaction logic for EditorView.xaml
    /// </summary>
    public partial class EditorView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditorView" /> class.
        /// </summary>
        public EditorView()
        {
            // The markup is parsed here so that NativeBrlTextBox exists by the time OnLoaded runs
            // and uses it.
            LoadComponent("/BrailleReaderLib;component/Views/EditorView.xaml");
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            DataContextChanged += OnDataContextChanged;
        }

        #region Public Methods and Operators

        /// <summary>
        /// Called when [loaded].
        /// </summary>
        /// <param name="sender">Sender window</param>
        /// <param name="e">Event arguments</param>
        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Each subscription here is undone in OnUnloaded. Loaded can fire again after Unloaded
            // when the view is re-parented, so an unpaired add would attach the handler twice.
            NativeBrlTextBox.TextChanged += SaveContentForUndo;
            KeyUp += OnKeyUp;
            KeyDown += OnKeyDown;
            // The main window outlives this view. Its Closing event would keep this view alive if
            // OnUnloaded did not remove the handler. Application.Current.MainWindow must already
            // be set when the view loads.
            Application.Current.MainWindow.Closing += OnMainWindowClosing;

            // Focus lands in the braille box so typing goes straight into the document.
            NativeBrlTextBox.Focus();
        }

        /// <summary>
        /// Called when [unloaded].
        /// </summary>
        /// <param name="sender">Sender window</param>
        /// <param name="e">Event arguments</param>
        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
            NativeBrlTextBox.TextChanged -= SaveContentForUndo;
            KeyUp -= OnKeyUp;
            KeyDown -= OnKeyDown;
            Application.Current.MainWindow.Closing -= OnMainWindowClosing;
        }

        /// <summary>
        /// Set a custom position to the Carer.
        /// </summary>
        /// <param name="position">new carret position.</param>
        public void SetCursorPosition(int position)
        {
            // This writes the selection directly and does not update CursorPosition, so a binding
            // on that property keeps its old value. A negative position makes TextBox throw.
            NativeBrlTextBox.SelectionStart = position;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called when [data context changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event
        /// data.</param>
        protected virtual void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        protected virtual void OnMainWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        protected void OnKeyDown(object sender, KeyEventArgs e)
        {
        }
        
        protected void OnKeyUp(object sender, KeyEventArgs e)
        {
        }
        

        private void SaveContentForUndo(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Loads the component from XAML resources without relying on System.Windows.Application.LoadComponent.
        /// </summary>
        /// <param name="path">Pack URI of the XAML resource, e.g. "/BrailleReaderLib;component/Views/EditorView.xaml".</param>
        private void LoadComponent(string path)
        {
            try
            {
                Uri resourceLocator = new Uri(path, UriKind.Relative);
                // Application.GetResourceOrContentPart is non-public and is found by name. If the lookup returns
                // null, Invoke throws and the catch below handles it.
                var getStream = typeof(Application).GetMethod("GetResourceOrContentPart", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                System.IO.Stream stream = ((System.IO.Packaging.PackagePart)getStream.Invoke(null, new object[]{resourceLocator})).GetStream();
                var baseUriProperty = typeof(System.Windows.Navigation.BaseUriHelper).GetProperty("PackAppBaseUri", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                // The relative resource path is resolved against the pack application base URI, so
                // relative references inside the markup resolve from the same place.
                Uri baseUri = new Uri((Uri)baseUriProperty.GetValue(null), resourceLocator);
                System.Windows.Markup.ParserContext pc = new System.Windows.Markup.ParserContext { BaseUri = baseUri };
                var loadBaml = typeof(System.Windows.Markup.XamlReader).GetMethod("LoadBaml", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                // This instance is passed in, so the parsed markup populates this control and its
                // named fields rather than building a separate object.
                loadBaml.Invoke(null, new object[]{stream, pc, this, true});
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so construction still completes even when
                // the markup did not load.
                Zaltaria.NLogger.NLogger.Error("EditorView.LoadComponent Error loading " + path, ex);
            }
        }
        #endregion
    }
}
