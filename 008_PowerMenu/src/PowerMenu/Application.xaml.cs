using CommonLib.Views;
using System;
using System.Windows;

namespace PowerMenu
{
    public sealed partial class MainApplication : BaseApplication
    {
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.11.0")]
        public void LoadComponents()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/TelteVex;component/application.xaml", System.UriKind.Relative);

#pragma warning disable
            System.Windows.Application.LoadComponent(this, resourceLocater);
#pragma warning restore
        }


        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.11.0")]
        [System.STAThreadAttribute()]
        public static void Main()
        {
            var splashScreen = new SplashScreen("Assets/Content/splash-screen.png");
            splashScreen.Show(true);

            var app = new MainApplication();
            app.LoadComponents();
            app.Run();
        }
    }
}
