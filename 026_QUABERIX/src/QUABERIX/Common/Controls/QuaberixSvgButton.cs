/*
 * A WPF Button subclass that adds dependency properties for a set of image source strings, one for
 * each visual state (normal, mouse-over, pressed and disabled), plus a mouse-over background brush
 * and a type to look those images up against. The class stores these values and does no drawing of
 * its own. Its static constructor points WPF at a default style keyed to this type, and the Source
 * setter copies its value into DisableSource when that is still unset.
 */
using QUABERIX.Common.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Common.Controls
{
    public class QuaberixSvgButton : Button
    {
        /// <summary>
        /// Defaults to this control's own type, so images are looked up against QuaberixSvgButton
        /// unless another type is given.
        /// </summary>
        public static readonly DependencyProperty SourceTargetProperty = DependencyProperty.Register("SourceTarget", typeof(System.Type), typeof(QuaberixSvgButton), new PropertyMetadata(typeof(QuaberixSvgButton)));

        /// <summary>
        /// Registered with no default value and no change callback, so this class takes no action
        /// of its own when Source changes; the same holds for MouseOverSource, MousePressSource and
        /// DisableSource below.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(string), typeof(QuaberixSvgButton), new PropertyMetadata
        {
            PropertyChangedCallback = null,
        });

        public static readonly DependencyProperty MouseOverSourceProperty = DependencyProperty.Register("MouseOverSource", typeof(string), typeof(QuaberixSvgButton), new PropertyMetadata
        {
            PropertyChangedCallback = null,
        });

        /// <summary>
        /// Defaults to Brushes.Transparent rather than null, so any consumer always reads a usable
        /// brush even when none was set.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register("MouseOverBackground", typeof(Brush), typeof(QuaberixSvgButton), new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty MousePressSourceProperty = DependencyProperty.Register("MousePressSource", typeof(string), typeof(QuaberixSvgButton), new PropertyMetadata
        {
            PropertyChangedCallback = null,
        });

        public static readonly DependencyProperty DisableSourceProperty = DependencyProperty.Register("DisableSource", typeof(string), typeof(QuaberixSvgButton), new PropertyMetadata
        {
            PropertyChangedCallback = null,
        });

        static QuaberixSvgButton()
        {
            // Overriding the default style key makes WPF look up the theme style registered for
            // QuaberixSvgButton instead of the one for Button.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixSvgButton), new FrameworkPropertyMetadata(typeof(QuaberixSvgButton)));
        }

        /// <summary>
        /// 查找Source资源的类型
        /// </summary>
        public System.Type SourceTarget
        {
            get
            {
                return (System.Type)GetValue(SourceTargetProperty);
            }
            set
            {
                SetValue(SourceTargetProperty, value);
            }
        }

        public string Source
        {
            get
            {
                return (string)GetValue(SourceProperty);
            }
            set
            {
                SetValue(SourceProperty, value);

                // Only an unset DisableSource is filled, so a disabled image set earlier is kept.
                // This fallback runs only when Source is assigned through this wrapper; XAML,
                // bindings and styles call SetValue directly and skip it.
                if (DisableSource == null)
                {
                    DisableSource = value;
                }
            }
        }

        public string MouseOverSource
        {
            get
            {
                return (string)GetValue(MouseOverSourceProperty);
            }
            set
            {
                SetValue(MouseOverSourceProperty, value);
            }
        }

        public Brush MouseOverBackground
        {
            get
            {
                return (Brush)GetValue(MouseOverBackgroundProperty);
            }
            set
            {
                SetValue(MouseOverBackgroundProperty, value);
            }
        }

        public string MousePressSource
        {
            get
            {
                return (string)GetValue(MousePressSourceProperty);
            }
            set
            {
                SetValue(MousePressSourceProperty, value);
            }
        }

        public string DisableSource
        {
            get
            {
                return (string)GetValue(DisableSourceProperty);
            }
            set
            {
                SetValue(DisableSourceProperty, value);
            }
        }
    }
}
