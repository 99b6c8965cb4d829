/*
 * Lets many dictionaries with the same Source share one loaded copy. The first instance for a URI
 * loads it and is tracked through a weak reference, and later instances merge that instance
 * instead of loading the file again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace QUABERIX.Core
{
    public sealed class SharedResourceDictionary : ResourceDictionary
    {
        private static readonly Dictionary<Uri, WeakReference> s_SharedDictionaries = new Dictionary<Uri, WeakReference>();

        private static readonly Boolean s_IsInDesignMode = (Boolean)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;

        private Uri m_SourceUri;

        public new Uri Source
        {
            get { return m_SourceUri; }
            set
            {
                m_SourceUri = value;

                // In design mode every instance loads its own copy and none is tracked.
                if (!s_SharedDictionaries.ContainsKey(value) || !s_SharedDictionaries[value].IsAlive || s_IsInDesignMode)
                {
                    base.Source = value;

                    if (!s_IsInDesignMode)
                        s_SharedDictionaries[value] = new WeakReference(this);
                }
                else
                    MergedDictionaries.Add((ResourceDictionary)s_SharedDictionaries[value].Target);
            }
        }
    }
}
