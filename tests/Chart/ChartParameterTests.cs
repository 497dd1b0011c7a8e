/*
 * Checks how ChartParameter turns its value into a double, int or bool through GetDefaultDouble,
 * GetDefaultInt and GetDefaultBool, and how ChartParameterCollection finds parameters by type and
 * passes its owner on to them. The chart classes come in under the ChartParts extern alias. The
 * cultures are fixed to the invariant one, and the culture test puts them back afterwards, so that
 * number and date text read the same way on any machine.
 */
extern alias ChartParts;
using System;
using System.Globalization;
using System.Threading;
using ChartParts::Infragistics.Silverlight.Chart;
using Xunit;

namespace Tests.Chart
{
    // Chart parameters as series and data points read them: numbers, dates, flags and the
    // per-type defaults that stand in for a missing value.
    public class ChartParameterTests
    {
        /// <summary>
        /// A static constructor runs once, on whichever thread first uses the class, so only that
        /// thread's cultures are set here.
        /// </summary>
        static ChartParameterTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void NumberTextIsParsedAsDouble()
        {
            bool isDate;
            // Text that reads as a number is parsed, and the out flag stays false because it is no
            // date.
            Assert.Equal(2.5, new ChartParameter(ChartParameterType.ValueY, "2.5").GetDefaultDouble(out isDate));
            Assert.False(isDate);
            // A double given as the value comes back unchanged through the overload without the
            // date flag.
            Assert.Equal(7.0, new ChartParameter(ChartParameterType.High, 7.0).GetDefaultDouble());
        }

        [Fact]
        public void NumberTextIsCheckedAndParsedInTheSameCulture()
        {
            // "2.5" is no number under fr-FR but is under the en-US UI culture the parse uses.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            // The finally puts back the invariant cultures even when an assertion fails, so the
            // next test on this thread doesn't parse under fr-FR or en-US.
            try
            {
                bool isDate;
                Assert.Equal(2.5, new ChartParameter(ChartParameterType.ValueY, "2.5").GetDefaultDouble(out isDate));
                Assert.False(isDate);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            }
        }

        [Fact]
        public void DateValueBecomesOADateAndIsMarkedAsDate()
        {
            DateTime day = new DateTime(1997, 3, 1, 12, 0, 0);
            bool isDate;
            // A date comes back as its OLE Automation day number. Noon is half a day, so the
            // fraction of this value is .5.
            Assert.Equal(day.ToOADate(), new ChartParameter(ChartParameterType.ValueX, day).GetDefaultDouble(out isDate));
            Assert.True(isDate);
            // Date text gives the same number as the DateTime itself and is flagged as a date, so
            // it is not read as a plain number.
            Assert.Equal(day.ToOADate(), new ChartParameter(ChartParameterType.ValueX, "1997-03-01 12:00").GetDefaultDouble(out isDate));
            Assert.True(isDate);
        }

        [Fact]
        public void MissingValueTakesTheDefaultOfItsType()
        {
            // An empty value falls back to a default that depends on the parameter type: 1 for
            // Radius, 0.2 for ExplodedRadius, 1 for PointWidth and 0 for Q2.
            Assert.Equal(1.0, new ChartParameter(ChartParameterType.Radius, "").GetDefaultDouble());
            Assert.Equal(0.2, new ChartParameter(ChartParameterType.ExplodedRadius, "").GetDefaultDouble());
            Assert.Equal(1.0, new ChartParameter(ChartParameterType.PointWidth, "").GetDefaultDouble());
            Assert.Equal(0.0, new ChartParameter(ChartParameterType.Q2, "").GetDefaultDouble());
            // The same empty PointWidth read as an int gives int.MinValue, not 1, so the default
            // also depends on which getter reads it.
            Assert.Equal(int.MinValue, new ChartParameter(ChartParameterType.PointWidth, "").GetDefaultInt());
            Assert.True(new ChartParameter(ChartParameterType.Exploded, "").GetDefaultBool());
        }

        [Fact]
        public void BadValuesAreRefusedWithTheChartsMessage()
        {
            // Text that is neither a number nor a date reads as 0; other values must parse.
            Assert.Equal(0.0, new ChartParameter(ChartParameterType.Radius, "abc").GetDefaultDouble());
            // A value that is neither text, a number nor a date throws instead of falling back to
            // 0.
            ArgumentException number = Assert.Throws<ArgumentException>(() => new ChartParameter(ChartParameterType.Radius, new object()).GetDefaultDouble());
            Assert.Equal("The chart parameter value is not a number or a date.", number.Message);
            ArgumentException flag = Assert.Throws<ArgumentException>(() => new ChartParameter(ChartParameterType.Exploded, "yes").GetDefaultBool());
            Assert.Equal("The chart parameter value is not true or false.", flag.Message);
            // "1.5" is refused as an int rather than rounded.
            Assert.Throws<ArgumentException>(() => new ChartParameter(ChartParameterType.PointWidth, "1.5").GetDefaultInt());
            // Capitalised "False" is accepted, so the bool reading is not limited to lower case.
            Assert.False(new ChartParameter(ChartParameterType.Exploded, "False").GetDefaultBool());
        }

        [Fact]
        public void CollectionFindsTheFirstParameterOfATypeAndOwnsWhatIsAdded()
        {
            object owner = new object();
            ChartParameterCollection parameters = new ChartParameterCollection();
            ChartParameter first = new ChartParameter(ChartParameterType.High, 10.0);
            parameters.Add(first);
            // A second parameter of the same type is accepted; the lookup below still returns the
            // first one added.
            parameters.Add(new ChartParameter(ChartParameterType.High, 20.0));
            // The owner is set after two parameters are already in the collection, so the check on
            // first.Owner shows that setting it reaches items already held, and the check on low
            // shows that later additions get it too.
            parameters.Owner = owner;
            ChartParameter low = new ChartParameter(ChartParameterType.Low, 1.0);
            parameters.Add(low);

            Assert.Same(first, parameters[ChartParameterType.High]);
            // A type with no parameter gives null rather than throwing.
            Assert.Null(parameters[ChartParameterType.Open]);
            Assert.Same(owner, first.Owner);
            Assert.Same(owner, low.Owner);
        }
    }
}
