using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args {
    /// <summary>
    /// Class that contains details that were provided through the <see cref="Wrapper.ResourceLoaded"/> event.
    /// </summary>
    public class ResourceLoadedEventArgs : EventArgs {
        /// <summary>
        /// Read-only after construction, so all handlers receive the same snippet of the current
        /// position.
        /// </summary>
        private readonly string _html;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceLoadedEventArgs"/> class.
        /// </summary>
        /// <param name="html">
        /// The HTML snippet of the book's current position.
        /// </param>
        public ResourceLoadedEventArgs(string html) {
            _html = html;
        }

        /// <summary>
        /// Gets the actual HTML snippet of the book's current position.
        /// </summary>
        public string Html => _html;
    }
}
