/*
 * Looks up the app's texts by name through one ResourceManager, made on first use and kept for
 * every later lookup.
 */
using System.Globalization;
using System.Resources;

namespace Jingle.Properties
{
    /// <summary>
    /// The texts of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    // The base name must match the embedded resource's namespace and file name, or
                    // lookups throw MissingManifestResourceException.
                    resourceManager = new ResourceManager("Jingle.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        /// <summary>
        /// Left null, each lookup follows the thread's current UI culture; set it to force one
        /// language for every text.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string MissingJingle
        {
            // GetString returns null when the key is absent from the chosen culture and every
            // fallback, including the neutral table.
            get { return ResourceManager.GetString("MissingJingle", Culture); }
        }

        internal static string DragHere
        {
            get { return ResourceManager.GetString("DragHere", Culture); }
        }

        internal static string ButtonText
        {
            get { return ResourceManager.GetString("ButtonText", Culture); }
        }

        internal static string ClearJingleConfirmation
        {
            get { return ResourceManager.GetString("ClearJingleConfirmation", Culture); }
        }

        internal static string ConfirmClearJingle
        {
            get { return ResourceManager.GetString("ConfirmClearJingle", Culture); }
        }

        internal static string PlaybackErrorCaption
        {
            get { return ResourceManager.GetString("PlaybackErrorCaption", Culture); }
        }

        internal static string Playing
        {
            get { return ResourceManager.GetString("Playing", Culture); }
        }

        internal static string Paused
        {
            get { return ResourceManager.GetString("Paused", Culture); }
        }

        internal static string Fading
        {
            get { return ResourceManager.GetString("Fading", Culture); }
        }
    }
}
