using System;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents a base measure view model.
    /// </summary>
    public class BaseMeasureViewModel : IMeasureViewModel, IComparable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:BaseMeasureViewModel"/> class.
        /// </summary>
        /// <param name="olapViewModel">The olap view model.</param>
        /// <param name="provider">The provider.</param>
        /// <param name="cube">The cube.</param>
        /// <param name="measure">The measure.</param>
        public BaseMeasureViewModel(IOlapViewModel olapViewModel, IDataProvider provider, ICube cube, IMeasure measure)
        {
            ViewModel = olapViewModel;
            DataProvider = provider;
            Cube = cube;
            Measure = measure;
        }

        /// <summary>
        /// Leaves every property null for derived types, which is why Caption checks Measure.
        /// </summary>
        protected BaseMeasureViewModel()
        {
        }

        /// <summary>
        /// Gets the data provider.
        /// </summary>
        /// <value>The data provider.</value>
        public IDataProvider DataProvider { get; private set; }

        /// <summary>
        /// Gets the measure.
        /// </summary>
        /// <value>The measure.</value>
        public IMeasure Measure { get; private set; }

        /// <summary>
        /// Gets the olap view model.
        /// </summary>
        /// <value>The olap view model.</value>
        public IOlapViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get
            {
                // Guards instances built through the protected constructor.
                if (Measure == null)
                {
                    return null;
                }
                return this.Measure.Caption;
            }
        }

        /// <summary>
        /// Gets the cube.
        /// </summary>
        /// <value>The cube.</value>
        public ICube Cube { get; private set; }

        /// <summary>
        /// Detaches from provider.
        /// </summary>
        public virtual void DetachFromProvider()
        {
            
        }

        /// <summary>
        /// Attaches to provider.
        /// </summary>
        public virtual void AttachToProvider()
        {
            
        }

        #region IComparable Members

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether
        /// the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// Zero when <paramref name="obj"/> is a measure view model for the same measure; otherwise, -1.
        /// </returns>
        public int CompareTo(object obj)
        {
            // Only expresses equality: 0 for the same measure, otherwise -1, never 1. It is not a
            // consistent ordering, so sorting with it gives no meaningful order. A null or
            // non-measure argument yields -1.
            var measureViewModel = obj as IMeasureViewModel;
            if (measureViewModel != null && measureViewModel.Measure == null)
            {
                return -1;
            }
            // Equals is called on the argument's measure, so that type's equality decides. When
            // this.Measure is null, the result depends on how it handles Equals(null).
            if (measureViewModel != null && measureViewModel.Measure.Equals(this.Measure))
            {
                return 0;
            }
            return -1;
        }

        #endregion
    }
}
