/*
 * Extension methods on DateTime that turn a date into semester, quarter and month labels, either
 * alone or formatted together with the year. The labels are read once through SR.GetString into
 * static fields. Format strings receive their arguments in a fixed order: {0} year, {1} semester,
 * {2} quarter, {3} month. Each overload passes only as many of these as its level needs. The
 * overloads without label arrays build arrays from the static fields and call the overloads that
 * take arrays, so callers can substitute their own names.
 */
using System;
using System.Text;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.FlatData
{
    public static class DataTimeTypeExtensions
    {
        /// <summary>
        /// Static initializers run once, before the class is first used; every method below reads
        /// these values rather than calling SR.GetString again.
        /// </summary>
        private static string H1 = SR.GetString("Semester1");
        private static string H2 = SR.GetString("Semester2");
        private static string Q1 = SR.GetString("Quarter1");
        private static string Q2 = SR.GetString("Quarter2");
        private static string Q3 = SR.GetString("Quarter3");
        private static string Q4 = SR.GetString("Quarter4");
        private static string January = SR.GetString("January");
        private static string February = SR.GetString("February");
        private static string March = SR.GetString("March");
        private static string April = SR.GetString("April");
        private static string May = SR.GetString("May");
        private static string June = SR.GetString("June");
        private static string July = SR.GetString("July");
        private static string August = SR.GetString("August");
        private static string September = SR.GetString("September");
        private static string October = SR.GetString("October");
        private static string November = SR.GetString("November");
        private static string December = SR.GetString("December");

		/// <summary>
		/// Months 1–6 give H1 and months 7–12 give H2; e.g. 15 July gives H2.
		/// </summary>
		public static string SemesterShort(this DateTime dateTime)
        {
            return dateTime.Month >= 7 ? H2 : H1;
        }

        /// <summary>
        /// Wraps the year and the semester label in square brackets joined by a dot; a date in
        /// March 2011 gives "[2011]." followed by H1 in brackets.
        /// </summary>
        public static string SemesterWithYear(this DateTime dateTime)
        {
            return dateTime.Semester("[{0}].[{1}]");
        }

        /// <summary>
        /// Supplies H1 and H2 as the two semester labels.
        /// </summary>
        public static string Semester(this DateTime dateTime, string semesterFormat)
        {
            return dateTime.Semester(semesterFormat, new string[] { H1, H2 });
        }

        /// <summary>
        /// semesters needs at least two entries: index 0 is used for January–June and index 1 for
        /// July–December.
        /// </summary>
        public static string Semester(this DateTime dateTime, string semesterFormat,
            string[] semesters)
        {
            return dateTime.Month >= 7 ? string.Format(semesterFormat, dateTime.Year, semesters[1]) :
                string.Format(semesterFormat, dateTime.Year, semesters[0]);
        }

        /// <summary>
        /// Months 1–3 give Q1, 4–6 Q2, 7–9 Q3 and 10–12 Q4; e.g. May fails the first test but
        /// passes month &lt; 7, so it gives Q2.
        /// </summary>
        public static string QuarterShort(this DateTime dateTime)
        {
            if (dateTime.Month < 4) return Q1;
            if (dateTime.Month < 7) return Q2;
            if (dateTime.Month < 10) return Q3;
            else return Q4;
        }

        /// <summary>
        /// Uses H1/H2 and Q1–Q4 as the labels, so the format can show the year, the semester and
        /// the quarter together.
        /// </summary>
        public static string Quarter(this DateTime dateTime, string quarterFormat)
        {
            return dateTime.Quarter(quarterFormat, new string[] { H1, H2 },
                new string[] { Q1, Q2, Q3, Q4 });
        }

        /// <summary>
        /// semesters needs two entries and quarters four. E.g. August 2010 fails the &lt; 4 and
        /// &lt; 7 tests and passes &lt; 10, so it formats 2010 with semesters[1] and quarters[2].
        /// </summary>
        public static string Quarter(this DateTime dateTime, string quarterFormat,
            string[] semesters, string[] quarters)
        {
            if (dateTime.Month < 4)
                return string.Format(quarterFormat, dateTime.Year, semesters[0], quarters[0]);
            if (dateTime.Month < 7)
                return string.Format(quarterFormat, dateTime.Year, semesters[0], quarters[1]);
            if (dateTime.Month < 10)
                return string.Format(quarterFormat, dateTime.Year, semesters[1], quarters[2]);
            return string.Format(quarterFormat, dateTime.Year, semesters[1], quarters[3]);
        }

        /// <summary>
        /// DateTime.Month is always 1 to 12, so the default branch is never reached.
        /// </summary>
        public static string MonthShort(this DateTime dateTime)
        {
            switch (dateTime.Month)
            {
                case 1: return January;
                case 2: return February;
                case 3: return March;
                case 4: return April;
                case 5: return May;
                case 6: return June;
                case 7: return July;
                case 8: return August;
                case 9: return September;
                case 10: return October;
                case 11: return November;
                case 12: return December;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// months needs twelve entries in calendar order and is indexed by Month − 1; e.g. November
        /// 2012 formats 2012 with semesters[1], quarters[3] and months[10].
        /// </summary>
        public static string Month(this DateTime dateTime, string monthFormat,
            string[] semesters, string[] quarters, string[] months)
        {
            switch (dateTime.Month)
            {
                case 1:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[0], months[0]);
                case 2:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[0], months[1]);
                case 3:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[0], months[2]);
                case 4:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[1], months[3]);
                case 5:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[1], months[4]);
                case 6:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[1], months[5]);
                case 7:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[2], months[6]);
                case 8:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[2], months[7]);
                case 9:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[2], months[8]);
                case 10:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[3], months[9]);
                case 11:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[3], months[10]);
                case 12:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[3], months[11]);
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Builds the default label arrays from the static fields and delegates to the overload
        /// that takes arrays.
        /// </summary>
        public static string Month(this DateTime dateTime, string monthFormat)
        {
            return dateTime.Month(monthFormat, new string[] { H1, H2 },
                new string[] { Q1, Q2, Q3, Q4 },
                new string[] { January, February, March, 
                               April, May, June, July, August, 
                               September, October, November, December });
        }        
    }
}
