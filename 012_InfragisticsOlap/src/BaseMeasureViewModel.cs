using System;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents a measure viewmodel.
    /// </summary>
    /// <remarks>This view model contains a <see cref="IMeasure"/> object.</remarks>
    public class BaseMeasureViewModel : IMeasureViewModel
    {
        /// <summary>
        /// Initializes a new instance of <see cref="T:BaseMeasureViewModel"/>
        /// </summary>
        /// <param name="olapViewModel">Specifies the parent <see cref="IOlapViewModel"/> of this measure viewmodel.</param>
        /// <param name="provider">The <see cref="IDataProvider"/> which is source of the measure.</param>
        /// <param name="cube">The underlying cube object.</param>
        /// <param name="measure">Specifis the measure of this viewmodel.</param>
        public BaseMeasureViewModel(IOlapViewModel olapViewModel, IDataProvider provider, ICube cube, IMeasure measure)
        {
            // Nothing is validated here; Caption below handles a null measure.
            this.ViewModel = olapViewModel;
            this.DataProvider = provider;
            this.Cube = cube;
            this.Measure = measure;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="BaseMeasureViewModel"/>
        /// </summary>
        protected BaseMeasureViewModel() { }

        /// <summary>
        /// Gets the <see cref="IDataProvider"/> instance that created this instance.
        /// </summary>
        /// <value>The <see cref="IDataProvider"/> instance.</value>
        public IDataProvider DataProvider { get; private set; }

        /// <summary>
        /// Gets the <see cref="IMeasure"/> instance that this instance holds.
        /// </summary>
        /// <value>An instance of <see cref="IMeasure"/>.</value>
        public IMeasure Measure { get; private set; }

        /// <summary>
        /// Gets the <see cref="IOlapViewModel"/> that contains this instance.
        /// </summary>
        public IOlapViewModel ViewModel { get; private set; }

        /// <summary>
        /// Provides the caption of <see cref="Measure"/> member.
        /// </summary>
        public string Caption
        {
            get
            {
                if (this.Measure == null)
                {
                    return null;
                }

                return this.Measure.Caption;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ICube"/> instance that owns the <see cref="Measure"/>.
        /// </summary>
        public ICube Cube { get; private set; }

        /// <summary>
        /// Detaches the current instance from the events of the <see cref="DataProvider"/>
        /// </summary>
        public virtual void DetachFromProvider()
        {
        }

        /// <summary>
        /// Attaches the current instance to the events of the <see cref="DataProvider"/>.
        /// </summary>
        public virtual void AttachToProvider()
        {
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance is less than <paramref name="obj"/>. Zero This instance is equal to <paramref name="obj"/>. Greater than zero This instance is greater than <paramref name="obj"/>.
        /// </returns>
        public int CompareTo(object obj)
        {
            // Only equality is meaningful: the same measure gives 0 and everything else gives -1,
            // so this does not define an ordering.
            var measureViewModel = obj as IMeasureViewModel;
            if (measureViewModel != null
                && measureViewModel.Measure != null
                && measureViewModel.Measure.Equals(this.Measure))
            {
                return 0;
            }

            return -1;
        }
    }
}
