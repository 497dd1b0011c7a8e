/*
 * Holds three dependency properties that describe an animation's timing, each with a default: no
 * delay, one second, and a single run.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Timing of the animation that shows data points (and stripes): when it begins, how long it
    /// runs and how it repeats.
    /// </summary>
    public class Animation : DependencyObject
    {
        /// <summary>
        /// Defaults to TimeSpan.Zero, so the animation starts without delay unless this is set.
        /// </summary>
        public static readonly DependencyProperty BeginTimeProperty = DependencyProperty.Register("BeginTime", typeof(TimeSpan), typeof(Animation), new PropertyMetadata(TimeSpan.Zero));
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(Duration), typeof(Animation), new PropertyMetadata(new Duration(TimeSpan.FromSeconds(1))));
        /// <summary>
        /// RepeatBehavior(1) is an iteration count of one, so by default the animation plays once.
        /// </summary>
        public static readonly DependencyProperty RepeatBehaviorProperty = DependencyProperty.Register("RepeatBehavior", typeof(RepeatBehavior), typeof(Animation), new PropertyMetadata(new RepeatBehavior(1)));

        /// <summary>
        /// These wrappers only call GetValue and SetValue; bindings and styles set the dependency
        /// properties without passing through them.
        /// </summary>
        public TimeSpan BeginTime { get { return (TimeSpan)GetValue(BeginTimeProperty); } set { SetValue(BeginTimeProperty, value); } }
        public Duration Duration { get { return (Duration)GetValue(DurationProperty); } set { SetValue(DurationProperty, value); } }
        public RepeatBehavior RepeatBehavior { get { return (RepeatBehavior)GetValue(RepeatBehaviorProperty); } set { SetValue(RepeatBehaviorProperty, value); } }
    }
}
