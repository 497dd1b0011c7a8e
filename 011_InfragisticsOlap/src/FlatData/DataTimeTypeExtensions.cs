using System;

namespace Infragistics.Olap.FlatData
{
    public static class DataTimeTypeExtensions
    {
        /// <summary>
        /// Names are read once, when the type is first used, so a later change of UI culture does
        /// not change them. Callers needing other names pass their own arrays to the overloads
        /// below.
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
        ///    Extracts semester from the <see cref="DateTime"/>, that is H1 or H2.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <returns>the semester of the specified date, that is H1 or H2.</returns>
        public static string SemesterShort(this DateTime dateTime)
        {
            // Months 1 to 6 give the first semester and months 7 to 12 the second; for example,
            // June maps to H1 and July to H2.
            return dateTime.Month < 7 ? H1 : H2;
        }

        /// <summary>
        ///    Extracts semester from the <see cref="DateTime"/> and prepends year, that is [2008].[H1].[2008].[H2].
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <returns>the semester of the specified date with year, that is [2008].[H1].[2008].[H2].</returns>
        public static string SemesterWithYear(this DateTime dateTime)
        {
            // Example: 15 March 2008 gives "[2008].[" followed by the first semester name and "]".
            return dateTime.Semester("[{0}].[{1}]");
        }

        /// <summary>
        ///    Extracts semester from the <see cref="DateTime"/> with using the specified format, that is "{0} H1", "{0} H2".
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <param name="semesterFormat">
        ///     define date format like following:
        ///     <list type="bullet">
        ///         <item>{0} = year</item>
        ///         <item>{1} = semester</item>
        ///     </list>
        /// </param>
        /// <returns>the semester of the specified date with year, that is "{0} H1", "{0} H2".</returns>
        public static string Semester(this DateTime dateTime, string semesterFormat)
        {
            return dateTime.Semester(semesterFormat, new[]{H1, H2});
        }

        /// <summary>
        ///    Extracts semester from the <see cref="DateTime"/> with using the specified format
        ///     and provides a functionality for semester localization.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <param name="semesterFormat">
        ///     define date format like following:
        ///     <list type="bullet">
        ///         <item>{0} = year</item>
        ///         <item>{1} = semester</item>
        ///     </list>
        /// </param>
        /// <param name="semesters">
        ///   define semesters using format array:
        ///     <list type="bullet">
        ///         <item>localized H1</item>
        ///         <item>localized H2</item>
        ///     </list>
        /// </param>
        /// <returns>the semester of the specified date with year, that is "{0} H1", "{0} H2".</returns>
        public static string Semester(this DateTime dateTime, string semesterFormat, string[] semesters)
        {
            // The semesters array needs at least two entries; index 0 is January to June and index
            // 1 is July to December. The year is passed as an int, so the format string controls
            // how it appears.
            return dateTime.Month < 7
                       ? string.Format(semesterFormat, dateTime.Year, semesters[0])
                       : string.Format(semesterFormat, dateTime.Year, semesters[1]);
        }

        /// <summary>
        ///     Extracts quarter from the <see cref="DateTime"/> using the default format, that is Q1, Q2, Q3, Q4.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <returns>the quarter of the specified date, Q1, Q2, Q3, Q4.</returns>
        public static string QuarterShort(this DateTime dateTime)
        {
            // Quarters split at months 4, 7 and 10; for example, May (5) is Q2 and October (10) is
            // Q4.
            return dateTime.Month < 4
                       ? Q1
                       : dateTime.Month < 7
                             ? Q2
                             : dateTime.Month < 10 ? Q3 : Q4;
        }

        /// <summary>
        ///     Extracts quarter from the <see cref="DateTime"/> using the custom format, that is "[{0}].[{1}].[{2}]".
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <param name="quarterFormat">
        /// define format like following:
        /// <list type="bullet">
        /// <item>{0} = year</item>
        /// <item>{1} = semester</item>
        /// <item>{2} = quarter</item>
        /// </list>
        /// </param>
        /// <returns>the quarter with year and semester of the specified date, that is "[{0}].[{1}].[{2}]".</returns>
        public static string Quarter(this DateTime dateTime, string quarterFormat)
        {
            return dateTime.Quarter(quarterFormat, new[] { H1, H2}, new[] { Q1, Q2, Q3, Q4 });
        }

        /// <summary>
        ///     Extracts quarter from the <see cref="DateTime"/> using the custom format, that is "[{0}].[{1}].[{2}]",
        ///     and provides a functionality to return localized quarter.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <param name="quarterFormat">
        ///     define date format like following:
        ///     <list type="bullet">
        ///         <item>{0} = year</item>
        ///         <item>{1} = semester</item>
        ///         <item>{2} = quarter</item>
        ///     </list>
        /// </param>
        /// <param name="semesters">
        ///     define semesters using format array:
        ///     <list type="bullet">
        ///         <item>localized H1</item>
        ///         <item>localized H2</item>
        ///     </list>
        /// </param>
        /// <param name="quarters">
        ///     define quarters using format array:
        ///     <list type="bullet">
        ///         <item>localized Q1</item>
        ///         <item>localized Q2</item>
        ///         <item>localized Q3</item>
        ///         <item>localized Q4</item>
        ///     </list>
        /// </param>
        /// <returns>the quarter with year and semester of the specified date, that is "[{0}].[{1}].[{2}]".</returns>
        public static string Quarter(this DateTime dateTime, string quarterFormat, string[] semesters, string[] quarters)
        {
            // Each quarter is paired with its semester (Q1 and Q2 with semesters[0], Q3 and Q4
            // with semesters[1]), so a format using all three placeholders nests consistently. For
            // example, August 2008 with "[{0}].[{1}].[{2}]" gives year 2008, semesters[1],
            // quarters[2].
            return dateTime.Month < 4
                       ? string.Format(quarterFormat, dateTime.Year, semesters[0], quarters[0])
                       : dateTime.Month < 7
                             ? string.Format(quarterFormat, dateTime.Year, semesters[0], quarters[1])
                             : dateTime.Month < 10
                                   ? string.Format(quarterFormat, dateTime.Year, semesters[1], quarters[2])
                                   : string.Format(quarterFormat, dateTime.Year, semesters[1], quarters[3]);
        }

        /// <summary>
        ///	Extracts month from the <see cref="DateTime"/> using the default format, that is January, February, March, April,
        /// May, June, July, August, September, October, November, December.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <returns>the month of the specified date, that is January, February, March, April,
        ///  May, June, July, August, September, October, November, December.</returns>
        public static string MonthShort(this DateTime dateTime)
        {
            // DateTime.Month is always 1 to 12, so the empty-string default cannot be reached.
            switch (dateTime.Month)
            {
                case 1:
                    return January;
                case 2:
                    return February;
                case 3:
                    return March;
                case 4:
                    return April;
                case 5:
                    return May;
                case 6:
                    return June;
                case 7:
                    return July;
                case 8:
                    return August;
                case 9:
                    return September;
                case 10:
                    return October;
                case 11:
                    return November;
                case 12:
                    return December;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        ///	Extracts month from the <see cref="DateTime"/> using the custom format, that is "[{0}].[{1}].[{2}].[{3}]",
        ///     and provides a functionality to return localized month.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <param name="monthFormat">
        ///     define date format like following:
        ///     <list type="bullet">
        ///         <item>{0} = Year</item>
        ///         <item>{1} = Semester</item>
        ///         <item>{2} = Quarter</item>
        ///         <item>{3} = Month</item>
        ///     </list>
        /// </param>
        /// <param name="semesters">
        ///     define semesters using format array:
        ///     <list type="bullet">
        ///         <item>localized H1</item>
        ///         <item>localized H2</item>
        ///     </list>
        /// </param>
        /// <param name="quarters">
        ///     define quarters using format array:
        ///     <list type="bullet">
        ///         <item>localized Q1</item>
        ///         <item>localized Q2</item>
        ///         <item>localized Q3</item>
        ///         <item>localized Q4</item>
        ///     </list>
        /// </param>
        /// <param name="months">
        ///     define months using format array:
        ///     <list type="bullet">
        ///         <item>localized January</item>
        ///         <item>localized February</item>
        ///         <item>localized March</item>
        ///         <item>localized April</item>
        ///         <item>localized May</item>
        ///         <item>localized June</item>
        ///         <item>localized July</item>
        ///         <item>localized August</item>
        ///         <item>localized September</item>
        ///         <item>localized October</item>
        ///         <item>localized November</item>
        ///         <item>localized December</item>
        ///     </list>
        /// </param>
        /// <returns>the month with year, semester and quarter of the specified date using the custom format, 
        ///     that is "[{0}].[{1}].[{2}].[{3}]".</returns>
        public static string Month(this DateTime dateTime, string monthFormat, string[] semesters, string[] quarters, string[] months)
        {
            // Month m uses months[m - 1], quarters[(m - 1) / 3] and semesters[(m - 1) / 6]. For
            // example, November (11) gives months[10], quarters[3] and semesters[1]. The arrays
            // need at least 12, 4 and 2 entries.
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
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        ///	Extracts month from the <see cref="DateTime"/> using the custom format, that is "[{0}].[{1}].[{2}].[{3}]".
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance.</param>
        /// <param name="monthFormat">
        ///     define date format like following:
        ///     <list type="bullet">
        ///         <item>{0} = Year</item>
        ///         <item>{1} = Semester</item>
        ///         <item>{2} = Quarter</item>
        ///         <item>{3} = Month</item>
        ///     </list>
        /// </param>
        /// <returns>the month with year, semester and quarter of the specified date using the custom format, 
        ///     that is "[{0}].[{1}].[{2}].[{3}]".</returns>
        public static string Month(this DateTime dateTime, string monthFormat)
        {
            return dateTime.Month(monthFormat, new[] { H1, H2}, new[] { Q1, Q2, Q3, Q4 }, new[]
                                                                                              {
                                                                                                  January, February, March, April, May, June,
                                                                                                  July, August, September, October, November, December
                                                                                              });
        }
    }
}
