using System;
using TorraRex;

namespace MultiLang
{
    /// <summary>
    /// Extra video screen whose playback runs at the main position plus TimeOffset; positions
    /// before its own start hold it paused at zero.
    /// </summary>
    public class SubVideoScreen : VideoScreenBase
    {
        public void Open(string fileName, string url, TimeSpan timeOffset)
        {
            base.Open(fileName, url);
            this.TimeOffset = timeOffset;
        }

        public TimeSpan TimeOffset
        {
            get { return this.timeOffset; }
            set
            {
                // Re-seeks so the screen follows the new offset at the same main position, e.g.
                // offset 5s with the main video at 10s puts the screen at 5s.
                var offsettedCurrentPosition = this.OffsettedCurrentPosition;
                this.timeOffset = value;
                this.OffsettedCurrentPosition = offsettedCurrentPosition;
            }
        }
        private TimeSpan timeOffset = TimeSpan.Zero;

        public TimeSpan OffsettedCurrentPosition
        {
            get
            {
                return this.CurrentPosition + this.TimeOffset;
            }
            set
            {
                this.CurrentPosition = value - this.TimeOffset;
            }
        }

        private bool isMinusCurrentPosition = false;
        /// <summary>
        /// Set by Play and cleared by Pause and Stop, which the main video hands on to this screen.
        /// </summary>
        private bool isPlaying = false;
        public override TimeSpan CurrentPosition
        {
            get
            {
                return base.CurrentPosition;
            }
            set
            {
                // A target at or before zero marks the screen as waiting, pauses it and parks it
                // at zero until the main position catches up; base.Pause leaves isPlaying as it is.
                if (value <= TimeSpan.Zero)
                {
                    this.isMinusCurrentPosition = true;
                    if (this.FilterState == _FilterState.State_Running)
                    {
                        base.Pause();
                    }
                    base.CurrentPosition = TimeSpan.Zero;
                }
                else
                {
                    base.CurrentPosition = value;
                    // Leaving the waiting state starts the screen only while the main video plays.
                    if (this.isMinusCurrentPosition)
                    {
                        this.isMinusCurrentPosition = false;
                        if (this.isPlaying && this.FilterState != _FilterState.State_Running)
                        {
                            this.Play();
                        }
                    }
                }
            }
        }

        public override void Play()
        {
            this.isPlaying = true;
            // Keeps a waiting screen paused even when every screen is told to play.
            if (!this.isMinusCurrentPosition)
            {
                base.Play();
            }
        }

        public override void Pause()
        {
            this.isPlaying = false;
            base.Pause();
        }

        public override void Stop()
        {
            this.isPlaying = false;
            base.Stop();
        }

        /// <summary>
        /// Called with the main position; once position minus offset reaches zero the waiting
        /// screen seeks there and starts.
        /// </summary>
        public void CheckBeMinusCurrentPosition(TimeSpan offsettedCurrentPosition)
        {
            // With offset 3s, a main position of 2s keeps waiting and 3s releases it.
            if (this.isMinusCurrentPosition && offsettedCurrentPosition - this.TimeOffset >= TimeSpan.Zero)
            {
                this.OffsettedCurrentPosition = offsettedCurrentPosition;
                this.Play();
            }
        }
    }
}
