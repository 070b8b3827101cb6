/*
 * Plays the main video through the base screen's DirectShow filter graph and turns playback into
 * events for the rest of the application. Open points the graph's event notifications at this
 * window's handle, and WndProc recognises that message and drains the graph's event queue,
 * stopping playback on completion. Play, Pause and Stop call the base class, start or stop a 10 ms
 * timer whose ticks raise CurrentPositionUpdated, and raise their own matching events. Volume maps
 * a linear scale onto the graph's audio volume in hundredths of a decibel.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TorraRex;

namespace MultiLang
{
    public class MainVideoScreen : VideoScreenBase
    {
        private const int EC_COMPLETE = 1;
        private const int E_ABORT = unchecked((int)0x80004004);
        private const int MEDIA_COMPLETE_WINDOW_MSG = 0x1400;

        private Timer timer;

        public event EventHandler Played;
        public event EventHandler Paused;
        public event EventHandler Stopped;
        public event EventHandler CurrentPositionChanged;
        public event EventHandler CurrentPositionUpdated;

        public MainVideoScreen()
        {
            this.timer = new Timer();
            // The timer ticks roughly every 10 ms, but only between Play and a later Pause or
            // Stop.
            this.timer.Interval = 10;
            this.timer.Tick += this.timer_Tick;
        }

        public override void Open(string fileName, string url)
        {
            base.Open(fileName, url);
            // Graph events arrive at WndProc as this message.
            var mediaEventEx = (IMediaEventEx)this.filterGraphManager;
            mediaEventEx.SetNotifyWindow((int)this.Handle, MEDIA_COMPLETE_WINDOW_MSG, 0);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (this.CurrentPositionUpdated != null)
            {
                this.CurrentPositionUpdated(this, EventArgs.Empty);
            }
        }

        public override TimeSpan CurrentPosition
        {
            get
            {
                return base.CurrentPosition;
            }
            set
            {
                // Only explicit seeks through this setter raise CurrentPositionChanged; movement
                // during playback is reported by the timer's CurrentPositionUpdated instead.
                base.CurrentPosition = value;
                if (this.CurrentPositionChanged != null)
                {
                    this.CurrentPositionChanged(this, EventArgs.Empty);
                }
            }
        }

        public double Volume
        {
            get
            {
                if ((this.filterGraphManager == null) || (this.vmr == null))
                {
                    return 1d;
                }
                var basicAudio = (IBasicAudio)this.filterGraphManager;

                var volume = basicAudio.Volume;
                // Inverse of the setter, from hundredths of a decibel back to a linear factor:
                // e.g. -2000 gives 10^(-2000/2000) = 0.1, and 0 gives 1.
                return Math.Pow(10, (double)volume / 20d / 100d);
            }
            set
            {
                if ((this.filterGraphManager == null) || (this.vmr == null))
                {
                    return;
                }
                var basicAudio = (IBasicAudio)this.filterGraphManager;

                int volume;
                if (value <= 0d)
                {
                    // Zero or below maps to -10000, the quietest level, because Log10 of zero
                    // would be negative infinity.
                    volume = -10000;
                }
                else
                {
                    // E.g. 0.5 gives 20 × log10(0.5) × 100 ≈ -602.
                    volume = (int)(20d * Math.Log10(value) * 100d);
                }
                basicAudio.Volume = volume;
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == MEDIA_COMPLETE_WINDOW_MSG)
            {
                this.OnEventRaised();
            }
        }

        private void OnEventRaised()
        {
            if ((this.filterGraphManager == null) || (this.vmr == null))
            {
                return;
            }
            var mediaEventEx = (IMediaEventEx)this.filterGraphManager;
            int evCode, p1, p2;
            while (true)
            {
                try
                {
                    // Waits up to 100 ms for each event, and the loop repeats until the queue is
                    // empty.
                    mediaEventEx.GetEvent(out evCode, out p1, out p2, 100);
                }
                catch (COMException e)
                {
                    // E_ABORT means the timeout passed with no event, which ends the drain; any
                    // other COM error propagates.
                    if (e.ErrorCode == E_ABORT)
                    {
                        break;
                    }
                    throw e;
                }
                if (evCode == EC_COMPLETE)
                {
                    this.Stop();
                }
                // Every event fetched by GetEvent has its parameters released here, including the
                // completion event.
                mediaEventEx.FreeEventParams(evCode, p1, p2);
            }
        }

        public override void Play()
        {
            base.Play();
            this.timer.Start();
            if (this.Played != null)
            {
                this.Played(this, EventArgs.Empty);
            }
        }

        public override void Pause()
        {
            base.Pause();
            this.timer.Stop();
            if (this.Paused != null)
            {
                this.Paused(this, EventArgs.Empty);
            }
        }

        public override void Stop()
        {
            base.Stop();
            this.timer.Stop();
            if (this.Stopped != null)
            {
                this.Stopped(this, EventArgs.Empty);
            }
        }
    }
}
