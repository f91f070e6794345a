/*
 * Adds an attached string property Source that, when set on an SvgViewbox, turns the string into a
 * Uri and assigns it to the viewbox's own Source. Setting it on any other element stores the value
 * but has no visible effect.
 */
using System;
using System.Windows;
using SharpVectors.Converters;

namespace ObmeMex.Model.Components
{
    /// <summary>
    /// Присоединяемое свойство источника для SvgViewbox
    /// </summary>
    public class SvgViewboxEx : DependencyObject
    {
        /// <summary>
        /// The default is null, and OnSourceChanged runs on every change of the attached value.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.RegisterAttached(
                "Source", 
                typeof(string), 
                typeof(SvgViewboxEx),
                new PropertyMetadata(null, OnSourceChanged));

        public static string GetSource(DependencyObject obj)
        {
            return (string)obj.GetValue(SourceProperty);
        }
        public static void SetSource(DependencyObject obj, string value)
        {
            obj.SetValue(SourceProperty, value);
        }

        /// <summary>
        /// Обратный вызов, когда изменяется свойство источника SVG
        /// </summary>
        private static void OnSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var svgViewbox = obj as SvgViewbox;
            if (svgViewbox != null)
            {
                var source = (string)e.NewValue;
                // Null, empty or whitespace clears the image; any other string goes through new
                // Uri(string), which throws UriFormatException for relative or malformed text, so
                // bindings must supply absolute URIs.
                svgViewbox.Source = string.IsNullOrWhiteSpace(source) ? null : new Uri(source);
            }
        }
    }
}
