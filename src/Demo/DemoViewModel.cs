/*
 * Holds a bindable flag that clears itself: setting RestartToggleChecked to true raises
 * PropertyChanged and starts a 1.5-second dispatcher timer, whose tick stops the timer and sets
 * the flag back to false.
 */
namespace Demo {

    public class DemoViewModel : System.ComponentModel.INotifyPropertyChanged {
        public DemoViewModel() {
            _restartEventTimer.Interval = System.TimeSpan.FromSeconds(1.5);
            _restartEventTimer.Tick += (sender, e) => {
                                           // Stopping first makes each true assignment give a
                                           // single reset instead of a repeating one.
                                           _restartEventTimer.Stop();
                                           RestartToggleChecked = false;
            };

        }

        private bool _restartToggleChecked;

        private readonly System.Windows.Threading.DispatcherTimer _restartEventTimer =
            new System.Windows.Threading.DispatcherTimer();

        public bool RestartToggleChecked {
            get { return _restartToggleChecked; }
            set {
                // Equal values return early, so a repeated true neither notifies nor restarts the
                // timer.
                if (_restartToggleChecked == value) return;
                _restartToggleChecked = value;
                this.InvokePropertyChanged("RestartToggleChecked");
                if (_restartToggleChecked) {
                    _restartEventTimer.Start();
                }

            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void InvokePropertyChanged(string propertyName) {
            // Without subscribers the event is null.
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
