/*
 * An abstract control that plays a media file through a DirectShow filter graph whose VMR-9
 * renderer, in windowless mode, draws into this control's own window. Open builds the graph and
 * the renderer, renders the file, records whether it has a video stream and sizes the picture, and
 * Close stops playback and releases both COM objects. The two shared fields filterGraphManager and
 * vmr are the open state: every property and playback method first checks that both are non-null
 * and otherwise returns a default value or does nothing. Size and visibility changes re-run
 * SetVideoSize so the picture stays letterboxed to the aspect ratio.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace MultiLang
{
    /// <summary>
    /// Direct Show を使ってビデオ表示
    /// </summary>
    public abstract class VideoScreenBase : ScreenBase
    {
        /// <summary>
        /// ソースとターゲットが接続していないことを示す HRESULT コード
        /// </summary>
        protected const int VFW_E_NOT_CONNECTED = -2147220983;
        /// <summary>
        /// ウインドウを持たずにコントロールへ描画する VMR-9 のモード
        /// </summary>
        protected const uint VMR9MODE_WINDOWLESS = 2;

        /// <summary>
        /// DirectShow のフレームワーク
        /// </summary>
        protected TorraRex.FilterGraphManager filterGraphManager;
        /// <summary>
        /// DirectShow の描画エンジン
        /// </summary>
        protected TorraRex.VideoMixingRendererFilter9 vmr;
        /// <summary>
        /// ビデオを保持しているかどうか
        /// </summary>
        protected bool hasVideo;

        /// <summary>
        /// Re-fits the picture to the new client size; SetVideoSize returns early when nothing is
        /// open.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // 基本クラスのイベントハンドラを呼び出す
            base.OnSizeChanged(e);

            // ビデオのサイズを変更する
            SetVideoSize();
        }

        /// <summary>
        /// Becoming visible can come with a new size, so the picture is fitted again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // 基本クラスのイベントハンドラを呼び出す
            base.OnVisibleChanged(e);

            // ビデオのサイズを変更する
            SetVideoSize();
        }

        /// <summary>
        /// フィルタグラフの実行状態
        /// </summary>
        public TorraRex._FilterState FilterState
        {
            // プロパティ
            get
            {
                // With no graph open this reports Stopped rather than querying a missing object.
                if (filterGraphManager == null || vmr == null)
                {
                    return TorraRex._FilterState.State_Stopped;
                }
                var mediaControl = (TorraRex.IMediaControl)filterGraphManager;
                int state;
                // The first argument is a timeout of 100 milliseconds for the graph to settle into
                // a state.
                mediaControl.GetState(100, out state);
                return (TorraRex._FilterState)state;
            }
        }

        /// <summary>
        /// ビデオのサイズ
        /// </summary>
        public Size NativeVideoSize
        {
            // プロパティ
            get
            {
                if (filterGraphManager == null || vmr == null)
                {
                    return Size.Empty;
                }
                // Casting a COM object to another interface queries it for that interface; the
                // renderer supplies the windowless control.
                var windowlessControl = (TorraRex.IVMRWindowlessControl9)vmr;
                int videoSizeWidth, videoSizeHeight, aspectRatioSizeWidth, aspectRatioSizeHeight;
                // One call returns both the native pixel size and the aspect ratio pair; Open
                // relies on it throwing COMException when the renderer is not connected.
                windowlessControl.GetNativeVideoSize(out videoSizeWidth, out videoSizeHeight, out aspectRatioSizeWidth, out aspectRatioSizeHeight);
                return new Size(videoSizeWidth, videoSizeHeight);
            }
        }

        /// <summary>
        /// ビデオのサイズの縦横比
        /// </summary>
        public Size AspectRatio
        {
            // プロパティ
            get
            {
                if (filterGraphManager == null || vmr == null)
                {
                    return Size.Empty;
                }
                // Same call as NativeVideoSize, keeping only the aspect ratio pair used by
                // SetVideoSize.
                var windowlessControl = (TorraRex.IVMRWindowlessControl9)vmr;
                int videoSizeWidth, videoSizeHeight, aspectRatioSizeWidth, aspectRatioSizeHeight;
                windowlessControl.GetNativeVideoSize(out videoSizeWidth, out videoSizeHeight, out aspectRatioSizeWidth, out aspectRatioSizeHeight);
                return new Size(aspectRatioSizeWidth, aspectRatioSizeHeight);
            }
        }

        /// <summary>
        /// ビデオの再生時間
        /// </summary>
        public TimeSpan Duration
        {
            // プロパティ
            get
            {
                if (filterGraphManager == null || vmr == null)
                {
                    return TimeSpan.Zero;
                }
                var mediaSeeking = (TorraRex.IMediaSeeking)filterGraphManager;
                long duration;
                mediaSeeking.GetDuration(out duration);
                // DirectShow reference time is in 100-nanosecond units, the same as TimeSpan
                // ticks, so 10,000,000 becomes one second.
                return new TimeSpan(duration);
            }
        }

        /// <summary>
        /// ビデオの再生位置
        /// </summary>
        public virtual TimeSpan CurrentPosition
        {
            // プロパティ
            get
            {
                if (filterGraphManager == null || vmr == null)
                {
                    return TimeSpan.Zero;
                }
                var mediaSeeking = (TorraRex.IMediaSeeking)filterGraphManager;
                long currentPosition;
                mediaSeeking.GetCurrentPosition(out currentPosition);
                return new TimeSpan(currentPosition);
            }
            set
            {
                if (filterGraphManager == null || vmr == null)
                {
                    return;
                }
                var mediaSeeking = (TorraRex.IMediaSeeking)filterGraphManager;
                // TimeSpan ticks pass straight through as reference time.
                long newCurrentPosition = value.Ticks;
                long newStopPosition = 0;
                // Absolute sets the current position to the given value; NoChange leaves the stop
                // position as it is, so newStopPosition is ignored.
                mediaSeeking.SetPositions(ref newCurrentPosition, (uint)PositionFlags.Absolute, ref newStopPosition, (uint)PositionFlags.NoChange);
            }
        }

        /// <summary>
        /// ファイルを開く
        /// </summary>
        /// <param name="fileName">開くファイル名</param>
        /// <param name="url">ファイルの元の URL</param>
        public virtual void Open(string fileName, string url)
        {
            // 開いているファイルを閉じる
            Close();

            // The renderer draws into this control, and must be in that mode before the file is
            // rendered onto it.
            filterGraphManager = new TorraRex.FilterGraphManager();
            // Windowless mode must be set before the renderer joins the graph and is connected.
            vmr = new TorraRex.VideoMixingRendererFilter9();
            ((TorraRex.IVMRFilterConfig9)vmr).SetRenderingMode(VMR9MODE_WINDOWLESS);
            var windowlessControl = (TorraRex.IVMRWindowlessControl9)vmr;
            // Reading Handle creates the control's window if it does not exist yet, giving the
            // renderer a target to draw into.
            windowlessControl.SetVideoClippingWindow(this.Handle);
            ((TorraRex.IFilterGraph)filterGraphManager).AddFilter((TorraRex.IBaseFilter)vmr, "Video Mixing Renderer 9");
            ((TorraRex.IMediaControl)filterGraphManager).RenderFile(fileName);

            // 映像の無いファイルではレンダラがつながらず、その大きさを読めない
            try
            {
                Size videoSize = NativeVideoSize;
                // Reaching this line means the size could be read, so the renderer is connected to
                // a video stream.
                hasVideo = true;
            }
            catch (COMException e)
            {
                // Only the not-connected error means the file has no picture; any other COM error
                // still propagates to the caller.
                if (e.ErrorCode != VFW_E_NOT_CONNECTED)
                {
                    throw;
                }
                hasVideo = false;
            }
            // The names are stored only after RenderFile succeeded.
            openedFileName = fileName;
            openedUrl = url;

            // ビデオのサイズを設定する
            SetVideoSize();
        }

        public override void Close()
        {
            // Stop runs first because it needs both COM objects, which are released just below.
            Stop();
            if (filterGraphManager != null)
            {
                // Releases the runtime wrapper's reference; setting the field to null makes every
                // guard in this class treat the control as closed.
                Marshal.ReleaseComObject(filterGraphManager);
                filterGraphManager = null;
            }
            if (vmr != null)
            {
                Marshal.ReleaseComObject(vmr);
                vmr = null;
            }
            openedFileName = null;
        }

        /// <summary>
        /// ビデオのサイズを設定する
        /// </summary>
        protected void SetVideoSize()
        {
            // COM オブジェクトが作成されていない場合は何もしない
            if (filterGraphManager == null || vmr == null)
            {
                return;
            }

            // ビデオを持っていない場合は何もしない
            if (!hasVideo)
            {
                // Audio-only files never query a size, since that query would throw.
                return;
            }

            // サイズが正の値でない場合は何もしない
            if (this.Width <= 0 || this.Height <= 0)
            {
                // A minimised or zero-sized control has no area in which to place the picture.
                return;
            }

            // 映像のサイズ
            TorraRex.tagRECT videoRect = new TorraRex.tagRECT();
            {
                // The source rectangle is the whole native frame.
                Size videoSize = NativeVideoSize;

                // ビデオのサイズが正の値でない場合は何もしない
                if (videoSize.Width <= 0 || videoSize.Height <= 0)
                {
                    return;
                }

                // 実サイズ
                videoRect.left = 0;
                videoRect.top = 0;
                videoRect.right = videoSize.Width;
                videoRect.bottom = videoSize.Height;
            }

            // ウインドウ内のビデオの表示領域のサイズ
            TorraRex.tagRECT windowRect = new TorraRex.tagRECT();
            {
                int width;
                int height;
                Size aspectRatioSize = AspectRatio;

                // フォームの比率がアスペクト比以上の場合は左右に隙間ができる。
                if ((double)this.Width / (double)this.Height >= (double)aspectRatioSize.Width / (double)aspectRatioSize.Height)
                {
                    height = this.Height;
                    // For 4:3 in 1000x500: width = 500*4/3 = 666 after truncation, left =
                    // (1000-666)/2 = 167, right = 833.
                    width = (int)((double)(height * aspectRatioSize.Width) / aspectRatioSize.Height);
                    windowRect.left = (this.Width - width) / 2;
                    windowRect.top = 0;
                }
                else
                {
                    width = this.Width;
                    // For 16:9 in a 400x600 control: height = 400*9/16 = 225, top = (600-225)/2 =
                    // 187, bottom = 412.
                    height = (int)((double)(width * aspectRatioSize.Height) / aspectRatioSize.Width);
                    windowRect.left = 0;
                    windowRect.top = (this.Height - height) / 2;
                }
                windowRect.right = windowRect.left + width;
                windowRect.bottom = windowRect.top + height;

            }

            // ビデオのサイズを設定する
            var windowlessControl = (TorraRex.IVMRWindowlessControl9)vmr;
            // Maps the source rectangle onto the centred destination rectangle inside this
            // control.
            windowlessControl.SetVideoPosition(ref videoRect, ref windowRect);

            // 再描画する
            Invalidate();
        }

        /// <summary>
        /// フィルタグラフを実行する
        /// </summary>
        /// <remarks>一時停止中の場合は一時停止を解除する</remarks>
        public virtual void Play()
        {
            // COM オブジェクトが作成されていない場合は何もしない
            if (filterGraphManager == null || vmr == null)
            {
                return;
            }

            // フレームワークを開始する。
            var mediaControl = (TorraRex.IMediaControl)filterGraphManager;
            // Run starts from stopped and also resumes from paused.
            mediaControl.Run();
        }

        /// <summary>
        /// フィルタグラフを一時停止する (停止から一時停止になる)
        /// </summary>
        public virtual void Pause()
        {
            // COM オブジェクトが作成されていない場合は何もしない
            if (filterGraphManager == null || vmr == null)
            {
                return;
            }

            // フレームワークを一時停止する
            var mediaControl = (TorraRex.IMediaControl)filterGraphManager;
            // From stopped, pausing cues the graph and holds the current frame without playing.
            mediaControl.Pause();
        }

        /// <summary>
        /// フィルタグラフを停止する (クリップを閉じたりしない)
        /// </summary>
        /// <remarks>一時停止する場合は Pause メソッドを使う</remarks>
        public virtual void Stop()
        {
            // COM オブジェクトが作成されていない場合は何もしない
            if (filterGraphManager == null || vmr == null)
            {
                return;
            }

            // フレームワークを停止する
            var mediaControl = (TorraRex.IMediaControl)filterGraphManager;
            // Stopping alone keeps the position, so it is set back to zero just after.
            mediaControl.Stop();

            // 再生位置を戻す
            CurrentPosition = TimeSpan.Zero;

            // 画面描画をする
            Invalidate();
        }
    }

    /// <summary>
    /// DirectShow の SetPositions で位置をどう読むかのフラグ
    /// </summary>
    public enum PositionFlags
    {
        /// <summary>
        /// Passed to SetPositions as the flag for a position argument; NoChange ignores the value
        /// given.
        /// </summary>
        NoChange = 0,
        Absolute = 1
    }
}
