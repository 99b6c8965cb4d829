/*
 * Loads two WPF resource dictionaries from this assembly's pack URIs on first use and looks up
 * entries by key: one dictionary for icons and one for theme resources.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace QUABERIX.Tool.CodeEditor
{
    public static class ResourceManager
    {
        private static ResourceDictionary _resourceManager;

        private static ResourceDictionary _imageResources;

        public static ImageSource GetImage(string resourceKey)
        {
            if (_imageResources == null)
            {
                _imageResources = new ResourceDictionary() { Source = new Uri("/QUABERIX.Tool.CodeEditor;component/Icon.xaml", UriKind.Relative) };
            }
            // A missing key yields null from the ResourceDictionary indexer, which the cast passes
            // through, but an entry that is not an ImageSource throws.
            return (ImageSource)_imageResources[resourceKey];
        }

        public static object GetResource(string resourceKey)
        {
            if (_resourceManager == null)
            {
                _resourceManager = new ResourceDictionary() { Source = new Uri("/QUABERIX.Tool.CodeEditor;component/Themes/Generic.xaml", UriKind.Relative) };
            }
            return _resourceManager[resourceKey];
        }
    }
}
