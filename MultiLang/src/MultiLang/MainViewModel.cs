/*
 * Couples the main window to a MainModel built on the given screens container. Model changes come
 * in through model_PropertyChanged and are copied into change-checked properties. Each change then
 * runs OnPropertyChanged, which notifies the view and, by property name, refreshes command
 * enablement or pushes position, volume and mute back into the model. The seek slider has its own
 * SeekSliderCurrentPosition, linked to CurrentPosition through IsDraggingSeekSlider: playback
 * moves the slider, a drag seeks the model, and playback is paused for the drag and resumed
 * afterwards. Commands open dialogs, call the model and return focus to the container. The
 * constructor must create every command before raising the initial notifications, because several
 * handlers call into the commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MultiLang
{
    /// <summary>
    /// View model for the main window: mirrors model state, owns the commands and couples the seek
    /// slider and volume controls to the model.
    /// </summary>
    public class MainViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Created and owned by this view model; DisposeCommand unsubscribes from it and disposes
        /// it.
        /// </summary>
        private MainModel model;
        /// <summary>
        /// Set when a slider drag starts during playback and cleared when it ends.
        /// </summary>
        private bool isPausedForDragging;

        /// <summary>
        /// useLastLayout is captured by the OpenCommand lambda and handed to OpenOxm on every open.
        /// </summary>
        public MainViewModel(ScreensContainer screensContainer, bool useLastLayout)
        {
            this.model = new MainModel(screensContainer);
            this.model.PropertyChanged += this.model_PropertyChanged;
            this.isPausedForDragging = false;

            // Backing fields are set directly because the setters call OnPropertyChanged, whose
            // IsOpened case dereferences commands that are still null at this point.
            this._IsOpened = false;
            this._IsPlaying = false;
            // A 30-minute duration stands in whenever nothing is opened so the slider keeps a
            // usable range.
            this._Duration = TimeSpan.FromMinutes(30);
            // Zero matches the slider field's default, so the later CurrentPosition notification
            // leaves SeekSliderCurrentPosition unchanged and raises nothing more.
            this._CurrentPosition = TimeSpan.Zero;
            // Volume is linear with 1 as full scale; the Volume notification at the end of the
            // constructor pushes this value to the model.
            this._Volume = 1d;
            this._IsMuted = false;
            // Empty collections rather than null, so AddScreenForm gets a list and the
            // InitializeLayout predicate can read Count before the model supplies its own.
            this._ScreenCaptions = new List<string>();
            this._ScreenVisibles = new Dictionary<string, bool>();

            // No enable predicate is passed, so creating a new project is allowed whether or not
            // something is already opened.
            this.CreateNewCommand = new Command(() =>
            {
                // Empty caption list since a new project has no screens yet.
                using (var addScreenForm = new AddScreenForm(new List<string>()))
                {
                    addScreenForm.Text = "主映像の指定";
                    if (addScreenForm.ShowDialog() == DialogResult.OK)
                    {
                        // On success the view takes the model's duration and rewinds; on failure
                        // it resets to the closed defaults.
                        if (this.model.CreateNew(addScreenForm.Url, addScreenForm.Caption))
                        {
                            this.IsOpened = true;
                            // If the position is already zero the setter raises nothing; otherwise
                            // the CurrentPosition handler also moves the slider back to the start.
                            this.CurrentPosition = TimeSpan.Zero;
                            // Duration is taken from the model only here and in OpenCommand;
                            // model_PropertyChanged has no Duration case.
                            this.Duration = this.model.Duration;
                            // The freshly built graph gets the current level, or 0 when muted,
                            // because Volume and IsMuted push to the model only when they change.
                            this.model.Volume = this.IsMuted ? 0d : this.Volume;
                        }
                        else
                        {
                            this.IsOpened = false;
                            this.CurrentPosition = TimeSpan.Zero;
                            // Same fallback range as the constructor, so a failed create leaves
                            // the slider as it was at startup.
                            this.Duration = TimeSpan.FromMinutes(30);
                        }
                    }
                    addScreenForm.Dispose();
                }
                // Each command hands focus back to the screens container afterwards.
                this.model.SelectContainer();
            });
            // Enabled only while a main video is opened, per the predicate after the action.
            this.AddVideoScreenCommand = new Command(() =>
            {
                // Existing captions are passed so the dialog can check the new caption against
                // them.
                using (var addScreenForm = new AddScreenForm(this.ScreenCaptions))
                {
                    addScreenForm.Text = "映像の指定";
                    if (addScreenForm.ShowDialog() == DialogResult.OK)
                    {
                        // The new screen appears here only when the model raises ScreenCaptions or
                        // ScreenVisibles; this view model never changes those itself.
                        this.model.AddVideo(addScreenForm.Url, addScreenForm.Caption);
                    }
                    addScreenForm.Dispose();
                }
                this.model.SelectContainer();
            },
            () => this.IsOpened);
            // Same flow as adding a video, but the model is asked for a subtitle screen.
            this.AddSubtitleScreenCommand = new Command(() =>
            {
                using (var addScreenForm = new AddScreenForm(this.ScreenCaptions))
                {
                    addScreenForm.Text = "字幕の指定";
                    if (addScreenForm.ShowDialog() == DialogResult.OK)
                    {
                        this.model.AddSubtitle(addScreenForm.Url, addScreenForm.Caption);
                    }
                    addScreenForm.Dispose();
                }
                this.model.SelectContainer();
            },
            () => this.IsOpened);
            this.SaveAsCommand = new Command(() =>
            {
                using (var saveFileDialog = new SaveFileDialog())
                {
                    // The filter alternates description and pattern: the first pair picks *.oxm
                    // files, the second any file.
                    saveFileDialog.Filter = "OXMファイル (*.oxm)|*.oxm|すべてのファイル (*.*)|*.*";
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen path goes straight to the model; a cancelled dialog saves
                        // nothing but still returns focus.
                        this.model.SaveOxm(saveFileDialog.FileName);
                    }
                    saveFileDialog.Dispose();
                }
                this.model.SelectContainer();
            },
            () => this.IsOpened);
            // No enable predicate, so a project can be opened over one that is already opened.
            this.OpenCommand = new Command(() =>
            {
                using (var openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Filter = "OXMファイル (*.oxm)|*.oxm|すべてのファイル (*.*)|*.*";
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Opening reuses the create path's success and failure reset.
                        if (this.model.OpenOxm(openFileDialog.FileName, useLastLayout))
                        {
                            this.IsOpened = true;
                            this.CurrentPosition = TimeSpan.Zero;
                            this.Duration = this.model.Duration;
                            // As in CreateNewCommand, the new graph receives the current level or
                            // 0 when muted.
                            this.model.Volume = this.IsMuted ? 0d : this.Volume;
                        }
                        else
                        {
                            this.IsOpened = false;
                            this.CurrentPosition = TimeSpan.Zero;
                            this.Duration = TimeSpan.FromMinutes(30);
                        }
                    }
                    openFileDialog.Dispose();
                }
                this.model.SelectContainer();
            });
            this.DisposeCommand = new Command(() =>
            {
                // Unsubscribe before disposing the model so no late change reaches this view
                // model.
                this.model.PropertyChanged -= this.model_PropertyChanged;
                this.model.Dispose();
            });
            // Needs both an opened project and at least one extra screen; ScreenVisibles starts
            // empty, so this begins disabled.
            this.InitializeLayoutCommand = new Command(() =>
            {
                this.model.InitializeLayout();
                this.model.SelectContainer();
            },
            () => this.IsOpened && (this.ScreenVisibles.Count > 0));
            // IsPlaying changes only through the model's notification, so the Play button's state
            // follows what the model reports rather than the click itself.
            this.PlayCommand = new Command(() =>
            {
                this.model.Play();
                this.model.SelectContainer();
            },
            () => this.IsOpened && (!this.IsPlaying));
            this.PauseCommand = new Command(() =>
            {
                this.model.Pause();
                this.model.SelectContainer();
            },
            () => this.IsOpened && this.IsPlaying);
            // Seeks the model to the start; this view model's CurrentPosition changes only when
            // the model reports it back through model_PropertyChanged.
            this.ReturnCommand = new Command(() =>
            {
                this.model.CurrentPosition = TimeSpan.Zero;
                this.model.SelectContainer();
            },
            () => this.IsOpened);
            // Toggling IsMuted runs the IsMuted handler in OnPropertyChanged, which sends 0 or the
            // stored Volume to the model.
            this.MuteCommand = new Command(() =>
            {
                this.IsMuted = !this.IsMuted;
                this.model.SelectContainer();
            },
            () => this.IsOpened);
            this.ShowVersionInfoCommand = new Command(() =>
            {
                // Name and version are read from the running application each time the command
                // runs.
                var message = Application.ProductName
                    + " ver. " + Application.ProductVersion
                    + Environment.NewLine
                    + "Copyright © 2014 Example Works. All rights reserved.";
                const string CAPTION = "バージョン情報";
                MessageBox.Show(message, CAPTION);
                this.model.SelectContainer();
            });

            // Raised once the commands exist, because handling IsOpened and the command names
            // calls RaiseCanExecuteChanged on them.
            this.OnPropertyChanged("IsOpened");
            // Refreshes Play and Pause against the initial IsPlaying of false.
            this.OnPropertyChanged("IsPlaying");
            this.OnPropertyChanged("Duration");
            // Copies zero into the slider position, which is already zero, so no further
            // notification follows.
            this.OnPropertyChanged("CurrentPosition");
            // Pushes the initial Volume of 1 to the model and sets IsMuted to false, which it
            // already is.
            this.OnPropertyChanged("Volume");
            this.OnPropertyChanged("IsMuted");
            this.OnPropertyChanged("ScreenCaptions");
            this.OnPropertyChanged("ScreenVisibles");
            // Each command name refreshes its own enablement where OnPropertyChanged has a case
            // for it; names without one, such as CreateNewCommand, only notify the view.
            this.OnPropertyChanged("CreateNewCommand");
            this.OnPropertyChanged("AddVideoScreenCommand");
            this.OnPropertyChanged("AddSubtitleScreenCommand");
            this.OnPropertyChanged("SaveAsCommand");
            this.OnPropertyChanged("OpenCommand");
            this.OnPropertyChanged("DisposeCommand");
            this.OnPropertyChanged("InitializeLayoutCommand");
            this.OnPropertyChanged("PlayCommand");
            this.OnPropertyChanged("PauseCommand");
            this.OnPropertyChanged("ReturnCommand");
            this.OnPropertyChanged("ShowVersionInfoCommand");
        }

        /// <summary>
        /// Copies model state into this view model; the setters' change checks stop echo loops.
        /// </summary>
        private void model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these five names are copied; any other name the model raises is ignored here.
            switch (e.PropertyName)
            {
                case "OpenedFileName":
                    this.OpenedFileName = this.model.OpenedFileName;
                    break;
                case "IsPlaying":
                    // The IsPlaying setter then refreshes Play and Pause through
                    // OnPropertyChanged.
                    this.IsPlaying = this.model.IsPlaying;
                    break;
                case "CurrentPosition":
                    this.CurrentPosition = this.model.CurrentPosition;
                    break;
                case "ScreenCaptions":
                    this.ScreenCaptions = this.model.ScreenCaptions;
                    break;
                case "ScreenVisibles":
                    this.ScreenVisibles = this.model.ScreenVisibles;
                    break;
            }
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // The view is notified first; the cases below then run side effects that can set
            // further properties and re-enter this method.
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                // Every command whose predicate reads IsOpened must be refreshed here, or it stays
                // stuck enabled or disabled.
                case "IsOpened":
                    this.SaveAsCommand.RaiseCanExecuteChanged();
                    this.AddVideoScreenCommand.RaiseCanExecuteChanged();
                    this.AddSubtitleScreenCommand.RaiseCanExecuteChanged();
                    this.InitializeLayoutCommand.RaiseCanExecuteChanged();
                    this.PlayCommand.RaiseCanExecuteChanged();
                    this.PauseCommand.RaiseCanExecuteChanged();
                    this.ReturnCommand.RaiseCanExecuteChanged();
                    this.MuteCommand.RaiseCanExecuteChanged();
                    break;
                // Play and Pause enable opposite to each other on IsPlaying.
                case "IsPlaying":
                    this.PlayCommand.RaiseCanExecuteChanged();
                    this.PauseCommand.RaiseCanExecuteChanged();
                    break;
                case "CurrentPosition":
                    // While dragging, position flows from view to model as a seek; otherwise model
                    // updates move the slider.
                    if (this.IsDraggingSeekSlider)
                    {
                        // Drag trace: the slider sets SeekSliderCurrentPosition to 40s, its case
                        // copies 40s into CurrentPosition, and this line seeks the model to 40s;
                        // if the model reports 40s back, the setter sees no change and stops.
                        this.model.CurrentPosition = this.CurrentPosition;
                    }
                    else
                    {
                        // During playback a model report of 12s lands here and moves the slider to
                        // 12s; the slider case then does nothing because no drag is on.
                        this.SeekSliderCurrentPosition = this.CurrentPosition;
                    }
                    break;
                // Slider moves only seek during a drag, so playback updates writing the slider
                // don't loop back as seeks.
                case "SeekSliderCurrentPosition":
                    if (this.IsDraggingSeekSlider)
                    {
                        this.CurrentPosition = this.SeekSliderCurrentPosition;
                    }
                    break;
                case "IsDraggingSeekSlider":
                    if (this.IsDraggingSeekSlider)
                    {
                        // Only a drag that begins during playback pauses; one begun while paused
                        // or stopped leaves isPausedForDragging false, so releasing it doesn't
                        // start playback.
                        if (this.IsPlaying)
                        {
                            this.isPausedForDragging = true;
                            this.model.Pause();
                        }
                    }
                    else
                    {
                        if (this.isPausedForDragging)
                        {
                            this.isPausedForDragging = false;
                            // Playback resumes from wherever the drag left the model's position.
                            this.model.Play();
                        }
                    }
                    break;
                // Any volume change unmutes and applies the new level.
                case "Volume":
                    // Unmuting comes first: if IsMuted was true its handler already sends the new
                    // Volume, and the next line sends it again. Muted with Volume set to 0.5, the
                    // model gets 0.5 twice and IsMuted ends false.
                    this.IsMuted = false;
                    this.model.Volume = this.Volume;
                    break;
                case "IsMuted":
                    // Muting sends 0 without losing the stored Volume, so unmuting restores it.
                    this.model.Volume = this.IsMuted ? 0d : this.Volume;
                    break;
                // A change in extra screens can enable or disable the layout reset.
                case "ScreenVisibles":
                    this.InitializeLayoutCommand.RaiseCanExecuteChanged();
                    break;
                case "OpenCommand":
                    // These cases only re-evaluate the named command's own predicate, as raised
                    // once at the end of the constructor.
                    this.OpenCommand.RaiseCanExecuteChanged();
                    break;
                case "DisposeCommand":
                    this.DisposeCommand.RaiseCanExecuteChanged();
                    break;
                case "InitializeLayoutCommand":
                    this.InitializeLayoutCommand.RaiseCanExecuteChanged();
                    break;
                case "PlayCommand":
                    this.PlayCommand.RaiseCanExecuteChanged();
                    break;
                case "PauseCommand":
                    this.PauseCommand.RaiseCanExecuteChanged();
                    break;
                case "ReturnCommand":
                    this.ReturnCommand.RaiseCanExecuteChanged();
                    break;
                case "ShowVersionInfoCommand":
                    this.ShowVersionInfoCommand.RaiseCanExecuteChanged();
                    break;
            }
        }

        /// <summary>
        /// Set to true only by a successful create or open, and to false by a failed one.
        /// </summary>
        private bool _IsOpened;
        public bool IsOpened
        {
            get { return this._IsOpened; }
            set
            {
                if (value != this._IsOpened)
                {
                    this._IsOpened = value;
                    this.OnPropertyChanged("IsOpened");
                }
            }
        }

        /// <summary>
        /// Filled only from the model's notification; it stays null until the model raises
        /// OpenedFileName.
        /// </summary>
        private string _OpenedFileName;
        public string OpenedFileName
        {
            get { return this._OpenedFileName; }
            set
            {
                if (value != this._OpenedFileName)
                {
                    this._OpenedFileName = value;
                    this.OnPropertyChanged("OpenedFileName");
                }
            }
        }

        /// <summary>
        /// Written from the model's IsPlaying in this class; the Play and Pause commands don't set
        /// it directly.
        /// </summary>
        private bool _IsPlaying;
        public bool IsPlaying
        {
            get { return this._IsPlaying; }
            set
            {
                if (value != this._IsPlaying)
                {
                    this._IsPlaying = value;
                    this.OnPropertyChanged("IsPlaying");
                }
            }
        }

        /// <summary>
        /// Changes only on create or open; the 30-minute default comes back whenever either fails.
        /// </summary>
        private TimeSpan _Duration;
        public TimeSpan Duration
        {
            get { return this._Duration; }
            set
            {
                if (value != this._Duration)
                {
                    this._Duration = value;
                    this.OnPropertyChanged("Duration");
                }
            }
        }

        /// <summary>
        /// The position shared by model and slider; the CurrentPosition case in OnPropertyChanged
        /// decides which way it flows.
        /// </summary>
        private TimeSpan _CurrentPosition;
        public TimeSpan CurrentPosition
        {
            get { return this._CurrentPosition; }
            set
            {
                if (value != this._CurrentPosition)
                {
                    this._CurrentPosition = value;
                    this.OnPropertyChanged("CurrentPosition");
                }
            }
        }

        /// <summary>
        /// Bound to the slider; its value reaches CurrentPosition and the model only while
        /// IsDraggingSeekSlider is true.
        /// </summary>
        private TimeSpan _SeekSliderCurrentPosition;
        public TimeSpan SeekSliderCurrentPosition
        {
            get { return this._SeekSliderCurrentPosition; }
            set
            {
                if (value != this._SeekSliderCurrentPosition)
                {
                    this._SeekSliderCurrentPosition = value;
                    this.OnPropertyChanged("SeekSliderCurrentPosition");
                }
            }
        }

        /// <summary>
        /// Set by the view at drag start and end; each change pauses or resumes playback through
        /// OnPropertyChanged.
        /// </summary>
        private bool _IsDraggingSeekSlider;
        public bool IsDraggingSeekSlider
        {
            get { return this._IsDraggingSeekSlider; }
            set
            {
                if (value != this._IsDraggingSeekSlider)
                {
                    this._IsDraggingSeekSlider = value;
                    this.OnPropertyChanged("IsDraggingSeekSlider");
                }
            }
        }

        /// <summary>
        /// Kept while muted so unmuting restores it; compared exactly, so setting the same double
        /// again raises nothing.
        /// </summary>
        private double _Volume;
        public double Volume
        {
            get { return this._Volume; }
            set
            {
                if (value != this._Volume)
                {
                    this._Volume = value;
                    this.OnPropertyChanged("Volume");
                }
            }
        }

        /// <summary>
        /// True sends 0 to the model and false sends the stored Volume, without touching Volume
        /// itself.
        /// </summary>
        private bool _IsMuted;
        public bool IsMuted
        {
            get { return this._IsMuted; }
            set
            {
                if (value != this._IsMuted)
                {
                    this._IsMuted = value;
                    this.OnPropertyChanged("IsMuted");
                }
            }
        }

        private List<string> _ScreenCaptions;
        public List<string> ScreenCaptions
        {
            get { return this._ScreenCaptions; }
            set
            {
                // Compares by reference, so the model must supply a new list instance for the
                // change to be seen.
                if (value != this._ScreenCaptions)
                {
                    this._ScreenCaptions = value;
                    this.OnPropertyChanged("ScreenCaptions");
                }
            }
        }

        private Dictionary<string, bool> _ScreenVisibles;
        public Dictionary<string, bool> ScreenVisibles
        {
            get { return this._ScreenVisibles; }
            set
            {
                // Also compared by reference; modifying the same dictionary in place raises
                // nothing.
                if (value != this._ScreenVisibles)
                {
                    this._ScreenVisibles = value;
                    this.OnPropertyChanged("ScreenVisibles");
                }
            }
        }

        /// <summary>
        /// Command properties are assigned once in the constructor; their setters are
        /// change-checked like the data properties.
        /// </summary>
        private Command _CreateNewCommand;
        public Command CreateNewCommand
        {
            get { return this._CreateNewCommand; }
            set
            {
                if (value != this._CreateNewCommand)
                {
                    this._CreateNewCommand = value;
                    this.OnPropertyChanged("CreateNewCommand");
                }
            }
        }

        private Command _AddVideoScreenCommand;
        public Command AddVideoScreenCommand
        {
            get { return this._AddVideoScreenCommand; }
            set
            {
                if (value != this._AddVideoScreenCommand)
                {
                    this._AddVideoScreenCommand = value;
                    this.OnPropertyChanged("AddVideoScreenCommand");
                }
            }
        }

        private Command _AddSubtitleScreenCommand;
        public Command AddSubtitleScreenCommand
        {
            get { return this._AddSubtitleScreenCommand; }
            set
            {
                if (value != this._AddSubtitleScreenCommand)
                {
                    this._AddSubtitleScreenCommand = value;
                    this.OnPropertyChanged("AddSubtitleScreenCommand");
                }
            }
        }

        private Command _SaveAsCommand;
        public Command SaveAsCommand
        {
            get { return this._SaveAsCommand; }
            set
            {
                if (value != this._SaveAsCommand)
                {
                    this._SaveAsCommand = value;
                    this.OnPropertyChanged("SaveAsCommand");
                }
            }
        }

        private Command _OpenCommand;
        public Command OpenCommand
        {
            get { return this._OpenCommand; }
            set
            {
                if (value != this._OpenCommand)
                {
                    this._OpenCommand = value;
                    this.OnPropertyChanged("OpenCommand");
                }
            }
        }

        private Command _DisposeCommand;
        public Command DisposeCommand
        {
            get { return this._DisposeCommand; }
            set
            {
                if (value != this._DisposeCommand)
                {
                    this._DisposeCommand = value;
                    this.OnPropertyChanged("DisposeCommand");
                }
            }
        }

        private Command _InitializeLayoutCommand;
        public Command InitializeLayoutCommand
        {
            get { return this._InitializeLayoutCommand; }
            set
            {
                if (value != this._InitializeLayoutCommand)
                {
                    this._InitializeLayoutCommand = value;
                    this.OnPropertyChanged("InitializeLayoutCommand");
                }
            }
        }

        private Command _PlayCommand;
        public Command PlayCommand
        {
            get { return this._PlayCommand; }
            set
            {
                if (value != this._PlayCommand)
                {
                    this._PlayCommand = value;
                    this.OnPropertyChanged("PlayCommand");
                }
            }
        }

        private Command _PauseCommand;
        public Command PauseCommand
        {
            get { return this._PauseCommand; }
            set
            {
                if (value != this._PauseCommand)
                {
                    this._PauseCommand = value;
                    this.OnPropertyChanged("PauseCommand");
                }
            }
        }

        private Command _ReturnCommand;
        public Command ReturnCommand
        {
            get { return this._ReturnCommand; }
            set
            {
                if (value != this._ReturnCommand)
                {
                    this._ReturnCommand = value;
                    this.OnPropertyChanged("ReturnCommand");
                }
            }
        }

        private Command _MuteCommand;
        public Command MuteCommand
        {
            get { return this._MuteCommand; }
            set
            {
                if (value != this._MuteCommand)
                {
                    this._MuteCommand = value;
                    this.OnPropertyChanged("MuteCommand");
                }
            }
        }

        private Command _ShowVersionInfoCommand;
        public Command ShowVersionInfoCommand
        {
            get { return this._ShowVersionInfoCommand; }
            set
            {
                if (value != this._ShowVersionInfoCommand)
                {
                    this._ShowVersionInfoCommand = value;
                    this.OnPropertyChanged("ShowVersionInfoCommand");
                }
            }
        }

        /// <summary>
        /// The screen methods below pass a screen caption to the model, which looks the screen up
        /// by it.
        /// </summary>
        public void RemoveScreen(string caption)
        {
            this.model.RemoveScreen(caption);
        }

        /// <summary>
        /// The visibility flip happens in the model; this view model sees it only through a
        /// ScreenVisibles notification carrying a new dictionary.
        /// </summary>
        public void SwitchScreenVisible(string caption)
        {
            this.model.SwitchScreenVisible(caption);
        }

        public void ChangeCaption(string caption)
        {
            this.model.ChangeCaption(caption);
        }

        public void ChangeTimeOffset(string caption)
        {
            this.model.ChangeTimeOffset(caption);
        }

        /// <summary>
        /// Lets the view return focus to the screens container, as every command does after it
        /// runs.
        /// </summary>
        public void SelectContainer()
        {
            this.model.SelectContainer();
        }
    }
}
