/*
 * Runs the demo view model until its restart switch turns itself off, printing every property
 * change along the way.
 */
namespace Demo {

    public class Program {
        public static void Main() {
            DemoViewModel viewModel = new DemoViewModel();
            System.Windows.Threading.DispatcherFrame frame = new System.Windows.Threading.DispatcherFrame();
            viewModel.PropertyChanged += (sender, e) => {
                                             System.Console.WriteLine(e.PropertyName + ": " + viewModel.RestartToggleChecked);
                                             // The switch has turned itself off: the run ends.
                                             frame.Continue = viewModel.RestartToggleChecked;
            };
            viewModel.RestartToggleChecked = true;
            // PushFrame blocks and pumps dispatcher work until a handler sets frame.Continue to
            // false.
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }
    }
}
