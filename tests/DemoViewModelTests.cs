/*
 * Setting the restart switch twice notifies once; pumping the dispatcher then lets the switch turn
 * itself off with one more notification.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Demo;
using Xunit;

namespace Tests
{
    public class DemoViewModelTests
    {
        [Fact]
        public void TheRestartSwitchTurnsItselfOffAfterItsTimerTicks()
        {
            DemoViewModel viewModel = new DemoViewModel();
            List<bool> notified = new List<bool>();
            DispatcherFrame frame = new DispatcherFrame();
            viewModel.PropertyChanged += (sender, e) =>
            {
                notified.Add(viewModel.RestartToggleChecked);
                frame.Continue = viewModel.RestartToggleChecked;
            };
            // If the switch never turns off, this guard ends the frame after ten seconds so the
            // test fails at the asserts instead of hanging.
            DispatcherTimer guard = new DispatcherTimer { Interval = TimeSpan.FromSeconds(10) };
            guard.Tick += (sender, e) => frame.Continue = false;

            viewModel.RestartToggleChecked = true;
            viewModel.RestartToggleChecked = true;
            // Notification happens inside the setter, before any dispatcher pumping.
            Assert.Equal(new[] { true }, notified);

            guard.Start();
            Dispatcher.PushFrame(frame);
            guard.Stop();

            Assert.Equal(new[] { true, false }, notified);
            Assert.False(viewModel.RestartToggleChecked);
        }
    }
}
