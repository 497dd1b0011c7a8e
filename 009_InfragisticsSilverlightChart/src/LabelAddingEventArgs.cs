using System;
using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Event arguments holding the text of a label that is about to be added to the chart.
    /// </summary>
    public class LabelAddingEventArgs : EventArgs
    {
        #region Fields
        private string _Text;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the LabelAddingEventArgs class.
        /// </summary>
        /// <param name="text">The text of the label to be added to the chart.</param>
        public LabelAddingEventArgs(string text)
        {
            // Handlers may assign Text. The chart reads it back after raising the event and uses
            // the result as the label text.
            this.Text = text;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets text for the label that should be added to the chart.
        /// </summary>
        public virtual string Text
        {
            get { return this._Text; }
            set { this._Text = value; }
        }
        #endregion
    }
}
