/*
 * Loads a compiled BAML view into an existing control by reaching WPF internals through
 * reflection. It fetches the resource part for a relative URI and builds an absolute pack base URI
 * so the view's relative references resolve. It then parses the stream onto the given control. Any
 * failure, including a missing internal member, is logged with the control's name and swallowed.
 */
#region Using Directives
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Zaltaria.NLogger;
#endregion

namespace CommonLib.Extensions
{
    public static class ControlExtension
    {
        /// <summary>
        /// Loads view from view uri to current control object (this)
        /// </summary>
        /// <param name="userControl">Control object that requires UI view to be loaded</param>
        /// <param name="baseUri">Uri of view</param>
        public static void LoadViewFromUri(this Control userControl, string baseUri)
        {
            try
            {
                var uri = new Uri(baseUri, UriKind.Relative);

                // A null part makes GetStream on the next line throw, and the catch below logs
                // that.
                var resourceStream = (System.IO.Packaging.PackagePart)typeof(Application).GetMethod("GetResourceOrContentPart", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, new object[] { uri });
                var stream = resourceStream.GetStream();


                var currentUri = (Uri)typeof(System.Windows.Navigation.BaseUriHelper).GetProperty("PackAppBaseUri", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null, null);
                // Combining with the pack application base gives the parser an absolute base
                // against which relative references inside the view are resolved.
                var uriToUse = new Uri(currentUri!, uri);

                var context = new System.Windows.Markup.ParserContext
                {
                    BaseUri = uriToUse
                };
                
                // Passing the control as the root object makes the parser fill this existing
                // instance instead of creating a new one.
                typeof(System.Windows.Markup.XamlReader)
                    .GetMethod("LoadBaml", BindingFlags.NonPublic | BindingFlags.Static)!
                    .Invoke(null, [stream, context, userControl, true]);
            }
            catch (Exception ex)
            {
                NLogger.Error("control name: " + userControl.Name, ex);
            }
        }
    }
}
