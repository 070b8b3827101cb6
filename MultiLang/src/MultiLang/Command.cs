/*
 * Wraps a parameterless action as an ICommand whose availability is a cached boolean rather than a
 * live call to the predicate. RaiseCanExecuteChanged evaluates the predicate into the CanExecute
 * property, and a change of that property flows through OnPropertyChanged into the
 * CanExecuteChanged event. Callers must therefore invoke it whenever the predicate's inputs
 * change.
 */
using System;
using System.Windows.Input;

namespace MultiLang
{
    public class Command : NotifyPropertyChangedBase, ICommand
    {
        public event EventHandler CanExecuteChanged;

        private Action execute;
        private Func<bool> canExecute;
        /// <summary>
        /// Used when no predicate is given, so such a command is always enabled.
        /// </summary>
        private static readonly Func<bool> DEFAULT_CANEXECUTE = () => true;

        public Command(Action execute) : this(execute, null) { }

        public Command(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            if (canExecute == null)
            {
                canExecute = DEFAULT_CANEXECUTE;
            }
            this.canExecute = canExecute;
            // Seeds the cache: _CanExecute starts false, so a true predicate fires a change here,
            // while a false one raises nothing.
            this.RaiseCanExecuteChanged();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case "CanExecute":
                    if (this.CanExecuteChanged != null)
                    {
                        this.CanExecuteChanged(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        public void Execute()
        {
            this.execute();
        }

        private bool _CanExecute;
        public bool CanExecute
        {
            get { return this._CanExecute; }
            set
            {
                if (value != this._CanExecute)
                {
                    this._CanExecute = value;
                    this.OnPropertyChanged("CanExecute");
                }
            }
        }

        void ICommand.Execute(object parameter)
        {
            this.Execute();
        }

        /// <summary>
        /// The parameter is ignored and the cached value is returned, so an outdated predicate
        /// result stays in effect until RaiseCanExecuteChanged runs.
        /// </summary>
        bool ICommand.CanExecute(object parameter)
        {
            return this.CanExecute;
        }

        public void RaiseCanExecuteChanged()
        {
            this.CanExecute = this.canExecute();
        }
    }
}
