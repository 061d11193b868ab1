using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;

namespace PowerMenu
{
    public sealed class StatusPanelView : UserControl, IComponentConnector
    {
        private bool _contentLoaded;

        public StatusPanelView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.11.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/TelteVex;component/components/submenu/submenuitem.xaml", System.UriKind.Relative);

#pragma warning disable
            System.Windows.Application.LoadComponent(this, resourceLocater);
#pragma warning restore
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.11.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }
    }
}
