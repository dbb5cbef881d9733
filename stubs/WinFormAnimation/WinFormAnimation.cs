// Stand-in for the WinFormAnimation library (not served here): Path, Animator and SafeInvoker as
// src/FenneLor/Tabs/NewsfeedTabHelper.cs uses them, written from that caller. A timer steps the
// value from the path's start to its end over its duration and hands each value to the callback on
// the target control's UI thread.
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace WinFormAnimation
{
    /// <summary>A value going from <see cref="Start"/> to <see cref="End"/> in <see cref="Duration"/> milliseconds.</summary>
    public class Path
    {
        public float Start { get; }
        public float End { get; }
        public ulong Duration { get; }

        public Path(float start, float end, ulong duration)
        {
            Start = start;
            End = end;
            Duration = duration;
        }

        internal float ValueAt(double elapsedMs)
        {
            double progress = Duration == 0 ? 1 : Math.Min(1, elapsedMs / Duration);
            return (float)(Start + (End - Start) * progress);
        }
    }

    /// <summary>Runs an action with a value on the UI thread of the target control.</summary>
    public class SafeInvoker<T>
    {
        private readonly Action<T> _action;
        private readonly object _targetControl;

        public SafeInvoker(Action<T> action, object targetControl)
        {
            _action = action;
            _targetControl = targetControl;
        }

        /// <summary>Runs the action (if still wanted when it runs) on the control's thread.</summary>
        internal void Invoke(T value, Func<bool> stillWanted)
        {
            if (!(_targetControl is Control control))
            {
                if (stillWanted()) _action(value);
                return;
            }
            // A control with no window yet, or none any more, has no thread to show a frame on.
            if (control.IsDisposed || !control.IsHandleCreated)
                return;
            if (!control.InvokeRequired)
            {
                if (stillWanted()) _action(value);
                return;
            }
            try
            {
                control.BeginInvoke((MethodInvoker)(() =>
                {
                    if (stillWanted()) _action(value);
                }));
            }
            catch (InvalidOperationException)
            {
                // The window went away between the check and the call.
            }
        }
    }

    /// <summary>Plays a path: about fifty frames a second until the end value is reached or Stop is called.</summary>
    public class Animator
    {
        private const int FrameMs = 20;

        private readonly Path _path;
        private readonly object _sync = new object();
        private System.Threading.Timer _timer;
        private int _run;

        public Animator(Path path)
        {
            _path = path;
        }

        public void Play(SafeInvoker<float> frameCallback)
        {
            lock (_sync)
            {
                _timer?.Dispose();
                int run = ++_run;
                var clock = Stopwatch.StartNew();
                _timer = new System.Threading.Timer(_ => Frame(run, clock, frameCallback), null, 0, FrameMs);
            }
        }

        public void Stop()
        {
            lock (_sync)
            {
                _run++;
                _timer?.Dispose();
                _timer = null;
            }
        }

        private bool IsCurrent(int run)
        {
            lock (_sync) return run == _run;
        }

        private void Frame(int run, Stopwatch clock, SafeInvoker<float> frameCallback)
        {
            double elapsed = clock.Elapsed.TotalMilliseconds;
            lock (_sync)
            {
                if (run != _run) return;
                if (elapsed >= _path.Duration)
                {
                    // Last frame: the end value, then the timer stops.
                    _timer?.Dispose();
                    _timer = null;
                }
            }
            frameCallback.Invoke(_path.ValueAt(elapsed), () => IsCurrent(run));
        }
    }
}
