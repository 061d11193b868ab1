using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
namespace App.Shell{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class StringResources {
#pragma warning disable 0436
        private static global::System.Resources.ResourceManager resourceManager;
        
#pragma warning restore 0436
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static global::System.Resources.ResourceManager GetResourceManager() {
            if ((resourceManager == null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStringLoader.GetString(-1811929761), typeof(StringResources).Assembly);
                resourceManager = temp;
            }
            return resourceManager;
        }
        
        /// <summary>
        ///   Returns the cached CultureInfo for this class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static global::System.Globalization.CultureInfo GetCulture() {
            return resourceCulture;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static void SetCulture(global::System.Globalization.CultureInfo culture) {
            resourceCulture = culture;
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString01() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929808), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString02() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929827), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString03() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929862), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString04() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929894), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString05() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929951), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString06() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811930412), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString07() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929935), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString08() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929953), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString09() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811930015), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString10() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811930021), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString11() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811930049), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString12() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811930107), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString13() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929106), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString14() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929092), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString15() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929145), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString16() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929132), resourceCulture);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString17() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929154), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString18() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929210), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString19() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929236), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString20() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929232), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString21() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929276), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString22() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929300), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString23() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929334), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString24() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929315), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString25() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811930912), resourceCulture);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString26() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929364), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString27() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929353), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString28() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929407), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString29() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929387), resourceCulture);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString30() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929434), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString31() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929419), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString32() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929444), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString33() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929503), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString34() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929481), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString35() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929524), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString36() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929505), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString37() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929560), resourceCulture);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString38() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929549), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString39() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929594), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString40() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811928602), resourceCulture);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString41() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811928625), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString42() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811928613), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString43() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811928624), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString44() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811928651), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString45() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811928684), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString46() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811928716), resourceCulture);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string ResourceString47 {
            get {
                return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811928763), resourceCulture);
            }
        }

        public static string MenuHeader() => GetResourceManager().GetString("MenuHeader", resourceCulture);

        public static string FileChanged() => GetResourceManager().GetString("FileChanged", resourceCulture);

        public static string CantLoadFile() => GetResourceManager().GetString("CantLoadFile", resourceCulture);

        public static string ImportingBraille() => GetResourceManager().GetString("ImportingBraille", resourceCulture);

        public static string BrailleReadyFormatDescription() => GetResourceManager().GetString("BrailleReadyFormatDescription", resourceCulture);

        public static string DocumentListEmpty() => GetResourceManager().GetString("DocumentListEmpty", resourceCulture);
    }
    /// <summary>
    /// Menu list with a primary and a secondary content area.
    /// </summary>
    public sealed partial class BaseMenuList : System.Windows.Controls.UserControl {

public BaseMenuList()
{
InitializeComponent();
Loaded += OnLoaded;
Unloaded += OnUnloaded;
}

private FileManagerMenuViewModel ViewModel => DataContext as FileManagerMenuViewModel;

private void OnLoaded(object sender, RoutedEventArgs e)
{
KeyDown += OnControlKeyDown;
PreviewKeyDown += OnControlPreviewKeyDown;
MouseDoubleClick += OnControlMouseDoubleClick;
}

private void OnUnloaded(object sender, RoutedEventArgs e)
{
KeyDown -= OnControlKeyDown;
PreviewKeyDown -= OnControlPreviewKeyDown;
MouseDoubleClick -= OnControlMouseDoubleClick;
}

private void OnControlPreviewKeyDown(object sender, KeyEventArgs e)
{
if (e.Key == Key.Space && ViewModel != null && ViewModel.IsCheckableItemSelected()) 
{
ViewModel?.TriggerSelectedItem();
}
}

private void OnControlKeyDown(object sender, KeyEventArgs e)
{
switch (e.Key)
{
case Key.Enter: ViewModel?.TriggerSelectedItem();break;
case Key.Escape: ViewModel?.GoBack(CommonLib.Models.Navigations.Regions.RegionType.Main);break;
}
}

private void OnControlMouseDoubleClick(object sender, MouseButtonEventArgs e)
{
ViewModel?.TriggerSelectedItem();
}
}
}
