namespace PowerMenu {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, such as ResGen or Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class StatusResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StatusResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        public static global::System.Resources.ResourceManager GetResourceManager() {
            if (object.ReferenceEquals(resourceMan, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DornerenModern.Properties.Strings", typeof(StatusResources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
        
        /// <summary>
        ///   Retourne la culture utilisée pour les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        public static global::System.Globalization.CultureInfo GetResourceCulture() {
            return resourceCulture;
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        public static void SetResourceCulture(global::System.Globalization.CultureInfo culture) {
            resourceCulture = culture;
        }
        
        public static string LocalizedText01() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668613738), resourceCulture);
        }
        
        public static string LocalizedText02() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668614039), resourceCulture);
        }
        
        public static string LocalizedText03() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668614053), resourceCulture);
        }
        
        public static string LocalizedText04() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668614082), resourceCulture);
        }
        
        public static string LocalizedText05() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668614107), resourceCulture);
        }
        
        public static string LocalizedText06() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668614120), resourceCulture);
        }
        
        public static string LocalizedText07() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668613894), resourceCulture);
        }
        
        public static string LocalizedText08() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668613917), resourceCulture);
        }
        
        public static string LocalizedText09() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668613942), resourceCulture);
        }
        
        public static string LocalizedText10() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668613976), resourceCulture);
        }
        
        public static string LocalizedText11() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668614003), resourceCulture);
        }
        
        public static string LocalizedText12() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668614008), resourceCulture);
        }
        
        public static string LocalizedText13() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611215), resourceCulture);
        }
        
        public static string LocalizedText14() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668613255), resourceCulture);
        }
        
        public static string LocalizedText15() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611228), resourceCulture);
        }
        
        public static string LocalizedText16() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611255), resourceCulture);
        }
        
        public static string LocalizedText17() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611264), resourceCulture);
        }
        
        public static string LocalizedText18() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611277), resourceCulture);
        }
        
        public static string LocalizedText19 {
            get {
                return GetResourceManager().GetString(ResourceStringLoader.GetString(668611288), resourceCulture);
            }
        }
        
        public static string LocalizedText20() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611305), resourceCulture);
        }
        
        public static string LocalizedText21() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611073), resourceCulture);
        }
        
        public static string LocalizedText22 {
            get {
                return GetResourceManager().GetString(ResourceStringLoader.GetString(668611095), resourceCulture);
            }
        }
        
        public static string LocalizedText23() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611113), resourceCulture);
        }
        
        public static string LocalizedText24() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611135), resourceCulture);
        }
        
        public static string LocalizedText25() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611153), resourceCulture);
        }
        
        public static string LocalizedText26() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611165), resourceCulture);
        }
        
        public static string LocalizedText27() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611191), resourceCulture);
        }
        
        public static string LocalizedText28() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611457), resourceCulture);
        }
        
        public static string LocalizedText29() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611481), resourceCulture);
        }
        
        public static string LocalizedText30() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611507), resourceCulture);
        }
        
        public static string LocalizedText31() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611534), resourceCulture);
        }
        
        public static string LocalizedText32() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611551), resourceCulture);
        }
        
        public static string LocalizedText33() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611561), resourceCulture);
        }
        
        public static string LocalizedText34() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611573), resourceCulture);
        }
        
        public static string LocalizedText35() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611333), resourceCulture);
        }
        
        public static string LocalizedText36() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611353), resourceCulture);
        }
        
        public static string LocalizedText37() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611378), resourceCulture);
        }
        
        public static string LocalizedText38() {
            return GetResourceManager().GetString(ResourceStringLoader.GetString(668611402), resourceCulture);
        }
        
        public static string AppName {
            get {
                return GetResourceManager().GetString("AppName", resourceCulture);
            }
        }
        
        public static string AppTitle {
            get {
                return GetResourceManager().GetString("AppTitle", resourceCulture);
            }
        }
        
        public static string DesktopIni {
            get {
                return GetResourceManager().GetString("DesktopIni", resourceCulture);
            }
        }
        
        public static string PRODUCT_TITLE_STR {
            get {
                return GetResourceManager().GetString("PRODUCT_TITLE_STR", resourceCulture);
            }
        }
        
        public static string PinnedAppsTitle {
            get {
                return GetResourceManager().GetString("PinnedAppsTitle", resourceCulture);
            }
        }
        
        public static string GoToTopText() {
            return GetResourceManager().GetString("GoToTopText", resourceCulture);
        }
        
        public static string ToastMessageText() {
            return GetResourceManager().GetString("ToastMessageText", resourceCulture);
        }
    }
}
