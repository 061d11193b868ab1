using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args {
    /// <summary>
    /// Class that contains details that were provided through the <see cref="Wrapper.JavascriptCallback"/> event.
    /// </summary>
    public class JavascriptCallbackEventArgs : EventArgs {
        /// <summary>
        /// Stored as given with no null or empty check; Script returns exactly what the raiser
        /// passed.
        /// </summary>
        private readonly string _script;

        /// <summary>
        /// Initializes a new instance of the <see cref="JavascriptCallbackEventArgs"/> class.
        /// </summary>
        /// <param name="script">
        /// The JavaScript that has been requested by the publication.
        /// </param>
        public JavascriptCallbackEventArgs(string script) {
            _script = script;
        }

        /// <summary>
        /// Gets the JavaScript that has been requested by the publication.
        /// </summary>
        public string Script => _script;
    }
}
