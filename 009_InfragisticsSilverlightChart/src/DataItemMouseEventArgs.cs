using System;
using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Custom mouse event arguments class storing information about the data item property and position of a datum.
    /// </summary>
    public class DataItemMouseEventArgs : EventArgs
    {
        /// <summary>
        /// Holds any object, so handlers must cast it to the element type they expect.
        /// </summary>
        private object _element;
        private Point _position;

        /// <summary>
        /// Callers fill Element and Position through the setters after construction.
        /// </summary>
        public DataItemMouseEventArgs() { }

        /// <summary>
        /// Gets or sets the UI element of the hit datum - for example PolygonAnnotation, EllipseAnnotation.
        /// </summary>
        public object Element
        {
            get { return _element; }
            set { _element = value; }
        }

        /// <summary>
        /// Gets or sets the position of the hit datum.
        /// </summary>
        public Point Position
        {
            get { return _position; }
            set { _position = value; }
        }
    }
}
