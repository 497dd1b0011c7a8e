using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace Infragistics
{
    /// <summary>
    /// A timed progression from 0 to 1 over <see cref="Duration"/> milliseconds, reported through
    /// <see cref="Tick"/> on the dispatcher of the thread that created it; the last tick reports 1.
    /// </summary>
    public class Animation
    {
        private readonly DispatcherTimer _timer;
        private readonly Stopwatch _clock = new Stopwatch();

        public Animation()
        {
            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromMilliseconds(15);
            _timer.Tick += this.Timer_Tick;
        }

        /// <summary>
        /// Gets or sets the length of the animation in milliseconds.
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Gets whether the animation is running.
        /// </summary>
        public bool IsPlaying
        {
            get { return _timer.IsEnabled; }
        }

        /// <summary>
        /// Occurs on each step with the progress made so far.
        /// </summary>
        public event EventHandler<AnimationEventArgs> Tick;

        /// <summary>
        /// Starts the animation from the beginning.
        /// </summary>
        public void Play()
        {
            _clock.Restart();
            _timer.Start();
        }

        /// <summary>
        /// Stops the animation where it is.
        /// </summary>
        public void Stop()
        {
            _timer.Stop();
            _clock.Stop();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            double value = this.Duration <= 0 ? 1.0 : Math.Min(1.0, _clock.Elapsed.TotalMilliseconds / this.Duration);

            if (value >= 1.0)
                this.Stop();

            EventHandler<AnimationEventArgs> tick = this.Tick;
            if (tick != null)
                tick(this, new AnimationEventArgs(value));
        }
    }

    /// <summary>
    /// Data of <see cref="Animation.Tick"/>.
    /// </summary>
    public class AnimationEventArgs : EventArgs
    {
        public AnimationEventArgs(double value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Gets the progress of the animation, from 0 to 1.
        /// </summary>
        public double Value { get; private set; }
    }
}
