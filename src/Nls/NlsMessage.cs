using System;
using System.Globalization;
using System.Resources;

namespace Agilent.B1500.Nls
{
    /// <summary>
    /// A text of the Nls resources, formatted with its parameters.
    /// </summary>
    public class NlsMessage
    {
        // the Nls texts, in NlsMessage.resx
        private static readonly ResourceManager resources = new ResourceManager(typeof(NlsMessage));

        private string key;
        private object[] parameters;

        /// <summary>
        /// Constructs this instance from the key of a text and its parameters.
        /// </summary>
        /// <param name="key">The key associated with Nls resource id.</param>
        /// <param name="parameters">The values put into the text.</param>
        public NlsMessage(string key, object[] parameters)
        {
            // The array is kept, not copied, and is formatted only in ToString, so later changes
            // to its elements show in the text.
            this.key = key;
            this.parameters = parameters;
        }

        /// <summary>
        /// Returns the text stored under the key, formatted with the parameters.
        /// </summary>
        /// <returns>The formatted text.</returns>
        public override string ToString()
        {
            // ResourceManager.GetString returns null for a key with no text, and String.Format
            // then throws ArgumentNullException. The lookup follows CurrentUICulture, while number
            // and date formatting follows CurrentCulture.
            return String.Format(CultureInfo.CurrentCulture, resources.GetString(this.key), this.parameters);
        }
    }
}
