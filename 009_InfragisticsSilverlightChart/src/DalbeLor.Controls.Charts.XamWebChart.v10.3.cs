/*
 * Holds a typed chart parameter, a Type and an untyped Value, and converts that Value on request
 * into an int, bool, double, Brush or Animation. The double path also accepts DateTime values and
 * date strings, turning them into OLE Automation day numbers. For null or empty values, the
 * GetDefault* getters fall back to a constant chosen by Type. Changing Value or Type notifies the
 * Owner, a DataPoint or a Series, so that it can redraw. Owner and ChartControl are assigned from
 * outside this class.
 */
namespace Infragistics.Silverlight.Chart {
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>Represents an object that can be used to supply parameter to other objects in the Infragistics chart framework.</summary>
    public class ChartParameter : DependencyObject {
        /// <summary>
        /// Receives the change notifications from OnPropertyChanged; only DataPoint and Series
        /// owners get a refresh, and any other owner is ignored.
        /// </summary>
        private object owner;
        private XamWebChart chart;


        #region Constructor
        /// <summary>Creates default instance.</summary>
        public ChartParameter() : this(ChartParameterType.ValueX, null) {
        }


        /// <summary>Creates instance with given parameter type.</summary>
        public ChartParameter(ChartParameterType type, object value) {
            // Owner is still null here, so any property-changed callback raised by these
            // assignments refreshes nothing.
            Type = type;
            Value = value;
        }


        #endregion //Constructor

        #region Properties

        #region Public Properties

        #region Value

        /// <summary>Identifies the Value dependency property.</summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                                        typeof(object),
                                            typeof(ChartParameter),
                                                new PropertyMetadata(null, OnPropertyChanged));
        /// <summary>Gets or sets parameter's value.</summary>
        [TypeConverter(typeof(Infragistics.ObjectConverter))]
        public object Value {
            get {
                return this.GetValue(ValueProperty); 
            }
            set {
                this.SetValue(ValueProperty, value);
            }
        }

        #endregion //Value

        #region Type

        /// <summary>Identifies the Type dependency property.</summary>
        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type",
                                        typeof(ChartParameterType),
                                            typeof(ChartParameter),
                                                new PropertyMetadata(ChartParameterType.ValueX, OnPropertyChanged));
        /// <summary>Gets or sets parameter's type.</summary>
        public ChartParameterType Type {
            get {
                return (ChartParameterType)this.GetValue(TypeProperty); 
            }
            set {
                this.SetValue(TypeProperty, value);
            }
        }

        #endregion //Type

        #endregion //Public Properties

        #region Internal Properties

        /// <summary>Gets or sets parameter owner.</summary>
        internal object Owner {
            get { return this.owner; }
            set { this.owner = value; }
        }

        /// <summary>Gets or sets associated charting control.</summary>
        internal XamWebChart ChartControl {
            get { return this.chart; }
            set { this.chart = value; }
        }

        #endregion //Internal Properties

        #endregion //Properties

        #region Functions

        #region Getters

        /// <summary>
        /// Returns int.MinValue for null or empty input, so a caller can tell a missing value from
        /// a real zero.
        /// </summary>
        private static int GetInt(object value) {
            string svalue = value as string;
            // An empty string counts as missing; a non-empty string of spaces goes on to int.Parse
            // instead.
            if (value == null || (svalue != null && string.IsNullOrEmpty(svalue)))
                return int.MinValue;
            int ret = 0;
            try {
                // Unboxes a real int directly; any other type goes through its ToString text and a
                // current-UI-culture parse.
                if (value is int) 
                    ret = (int)value;
                else if (svalue != null)
                    ret = int.Parse(svalue, CultureInfo.CurrentUICulture);
                else
                    ret = int.Parse(value.ToString(), CultureInfo.CurrentUICulture);
            }
            catch(Exception ex) {
                // Any parse or format failure is rethrown as an ArgumentException with a localized
                // message, keeping the original exception as the inner one.
                throw new ArgumentException(SR.GetString("Error_ChartParameter_Int"), ex);
            }
            return ret;
        }

        /// <summary>
        /// Unlike GetInt, a missing value here means true rather than a sentinel, so an unset
        /// boolean parameter acts as enabled.
        /// </summary>
        private static bool GetBool(object value) {
            string svalue = value as string;
            if (value == null)
                return true;
            if (svalue != null && string.IsNullOrEmpty(svalue))
                return true;
            bool ret = false;
            try {
                if (value is bool)
                    ret = (bool)value;
                else if (svalue != null)
                    ret = bool.Parse(svalue);
                else
                    ret = bool.Parse(value.ToString());
            }
            catch (Exception ex) {
                throw new ArgumentException(SR.GetString("Error_ChartParameter_Bool"), ex);
            }
            return ret;
        }

        /// <summary>Gets double value either from a double or a string (parsed as double).</summary>
        /// <param name="value">Value to parse.</param>
        /// <returns>Double parsed from input value.</returns>
		private static double GetDouble(object value) {
			// Wrapper for callers that do not need to know whether the number came from a date.
			bool isDateTime;
			return GetDouble(value, out isDateTime);
		}

		/// <summary>Gets double value either from a double, a DateTime or a string (parsed as double or DateTime).</summary>
		/// <param name="value">Value to parse.</param>
		/// <param name="isDateTime">Indicates whether the value comes from a DateTime value.</param>
		/// <returns>Double parsed from input value.</returns>
		private static double GetDouble(object value, out bool isDateTime) {
			// Set before any early return, so the out flag is false for null, empty and plain
			// numeric input.
			isDateTime = false;
			if (value == null)
				return double.NaN;
			// Null and empty input both yield NaN; GetDefaultDouble uses that NaN to choose a
			// type-specific default.
			string svalue = value as string;
			if (svalue != null && string.IsNullOrEmpty(svalue))
				return double.NaN;
			double ret = 0d;
			try {
				// A boxed double is taken as is, and a DateTime becomes its OLE Automation day
				// count with the flag set.
				if (value is double) {
					ret = (double)value;
				}
				else if (value is DateTime) {
					DateTime dt = (DateTime)value;
					ret = dt.ToOADate();
					isDateTime = true;
				}
				else if(svalue != null) {
					double parsed;
					// Numeric text is tried first, so a string that parses as both a number and a
					// date is read as a number.
					bool success = double.TryParse(svalue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentUICulture, out parsed);
					if (success) {
						// For example, with an English UI culture "1,234.5" passes TryParse
						// because thousands separators are allowed, and then parses to 1234.5.
						ret = double.Parse(svalue, CultureInfo.CurrentUICulture);
					} else {
						DateTime parsedDate;
						// Date text is tried only after numeric parsing fails; a string matching
						// neither leaves ret at 0 rather than NaN.
						bool success2 = DateTime.TryParse(svalue, CultureInfo.CurrentUICulture, DateTimeStyles.None, out parsedDate);
						if (success2) {
							DateTime dt = DateTime.Parse(svalue, CultureInfo.CurrentUICulture);
							ret = dt.ToOADate();
							isDateTime = true;
						}
					}
				}
				else
					ret = double.Parse(value.ToString(), CultureInfo.CurrentUICulture);
			}
			catch (Exception ex) {
				// Exceptions from the parse calls, including the final non-string ToString parse,
				// are wrapped in one ArgumentException.
				throw new ArgumentException(SR.GetString("Error_ChartParameter_Double"), ex);
			}
			return ret;
		}

        /// <summary>
        /// Gives a candlestick negative fill black and a negative stroke gray when no brush is set;
        /// every other type falls through to GetBrush.
        /// </summary>
        internal Brush GetDefaultBrush() {
            if (Value == null || Value == "" || GetBrush(Value) == null) {
                switch (Type) {
                    case ChartParameterType.CandlestickNegativeFill:
                        return new SolidColorBrush(Colors.Black);
                    case ChartParameterType.CandlestickNegativeStroke:
                        return new SolidColorBrush(Colors.Gray);
                }
            }
            // Reached for any type not handled above, and for any non-empty value; it can still
            // return null or throw for a non-string, non-Brush value.
            return GetBrush(Value);
        }

        /// <summary>Converts value (given as a Brush or a string fed to ColorConverter.FromString) to Brush instance.</summary>
        /// <param name="value">Value given as a Brush or a string to feed into ColorConverter.FromString.</param>
        /// <returns>Brush that corresponds to the input value.</returns>
        private static Brush GetBrush(object value) {
            // A Brush instance is returned unchanged before any string handling.
            Brush val = value as Brush;
            if (val != null)
                return val;
            string svalue = value as string;
            Brush ret = null;
            if (value == null || (svalue != null && string.IsNullOrEmpty(svalue)))
                return null;
            if (svalue != null) {
                // The string is handed to ColorConverter.FromString and wrapped in a new
                // SolidColorBrush.
                ret = new SolidColorBrush(ColorConverter.FromString(svalue));
            } else {
                // Values that are neither a Brush nor a string, such as a boxed Color, are
                // rejected.
                throw new ArgumentException(SR.GetString("Error_ChartParameter_Brush"));
            }
            return ret;
        }

        /// <summary>
        /// Passes through GetInt's int.MinValue sentinel for a missing value; no type-specific
        /// default exists for integers.
        /// </summary>
        internal int GetDefaultInt() {
            return ChartParameter.GetInt(Value);
        }

        internal bool GetDefaultBool() {
            // Returns true before conversion, matching GetBool's own handling of null.
            if (Value == null || Value == "") {
                return true;
            }
            return ChartParameter.GetBool(Value);
        }

        internal double GetDefaultDouble() {
			bool isDateTime;
			return GetDefaultDouble(out isDateTime);
        }
        /// <summary>
        /// Adds an out flag reporting whether the returned number was converted from a DateTime or
        /// from date text.
        /// </summary>
        internal double GetDefaultDouble(out bool isDateTime) {
			isDateTime = false;
			// For example, Type Radius with a null Value returns 1, and ExplodedRadius returns
			// 0.2; on these default paths isDateTime stays false.
			if (Value == null || Value == "" || double.IsNaN(ChartParameter.GetDouble(Value))) {
                switch (Type) {
                    case ChartParameterType.ExplodedRadius:
                        return 0.2d;
                    case ChartParameterType.ValueX:
                        return 0d;
                    case ChartParameterType.ValueY:
                        return 0d;
                    case ChartParameterType.High:
                        return 0d;
                    case ChartParameterType.Low:
                        return 0d;
                    case ChartParameterType.Open:
                        return 0d;
                    case ChartParameterType.Close:
                        return 0d;
                    case ChartParameterType.Radius:
                        return 1d;
                    case ChartParameterType.RectangleRounding:
                        return 0d;
                    case ChartParameterType.PointWidth:
                        return 1d;
                    case ChartParameterType.Min:
                    case ChartParameterType.Max:
                    case ChartParameterType.Q1:
                    case ChartParameterType.Q2:
                    case ChartParameterType.Q3:
                        return 0d;
                }
            }
			// Types with no listed default, and any value that converts to a number, end here; a
			// NaN result is returned unchanged for unlisted types.
			return ChartParameter.GetDouble(Value, out isDateTime);
        }

        /// <summary>
        /// The ExplodedAnimation case returns null, which is the same value GetAnimation gives for
        /// a missing value.
        /// </summary>
        internal Animation GetDefaultAnimation() {
            if (Value == null || Value == "" || GetAnimation(Value) == null) {
                switch (Type) {
                    case ChartParameterType.ExplodedAnimation:
						return null;
                }
            }
            return GetAnimation(Value);
        }

        /// <summary>
        /// Only an Animation instance is accepted; strings and other objects yield null rather than
        /// an exception.
        /// </summary>
        private static Animation GetAnimation(object value) {
            Animation val = value as Animation;
            if (val != null)
                return val;
            return null;
        }

        #endregion //Getters

        /// <summary>
        /// Registered as the change callback for both Value and Type, so a change to either one
        /// refreshes the owner.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var item = d as ChartParameter;
            if (item != null) {
                if (e.Property == ValueProperty || e.Property == TypeProperty) {
                    // A DataPoint owner is checked first and rebuilds its points; otherwise a
                    // Series owner rebuilds the whole series.
                    DataPoint dp = item.Owner as DataPoint;
                    if (dp != null) {
                        dp.UpdatePoints();
                    }
                    else {
                        Series series = item.Owner as Series;
                        if (series != null) {
                            series.UpdateSeries();
                        }
                    }
                }
            }
        }

        #endregion //Functions
    }
}
