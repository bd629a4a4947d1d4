/*
 * Checks the view model against the local stub client, where a client id is a process id. One test
 * uses the test process's own id through Create and Instance; the other expects unknown or
 * unparsable ids to end in the error state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace NLCliElevator.Tests
{
    public class MainVMTests
    {
        [Fact]
        public async Task IdentifiesAndAllowsTheClient()
        {
            Process self = Process.GetCurrentProcess();
            MainVM.Create(self.Id.ToString());
            MainVM vm = MainVM.Instance;

            await vm.Connect();

            Assert.Equal(ClientState.Connected, vm.ClientState);
            Assert.Equal(self.MainModule.FileName, vm.AppPath);
            Assert.False(string.IsNullOrWhiteSpace(vm.AppName));
            Assert.True(await vm.AllowAsync());
            // Assert.Throws matches the exact type, so a second Create must throw a plain
            // Exception.
            Assert.Throws<Exception>(() => MainVM.Create(self.Id.ToString()));
        }

        [Fact]
        public async Task UnknownOrMalformedClientEndsInError()
        {
            string parseMessage = Assert.Throws<FormatException>(() => int.Parse("x1")).Message;
            // int.MaxValue names no running process, so the stub returns null, while "x1" fails
            // int.Parse and its message is expected verbatim.
            var cases = new[] { (int.MaxValue.ToString(), "Failed to identify the client"), ("x1", parseMessage) };
            foreach (var (clientId, message) in cases)
            {
                // Reflection reaches the non-public constructor, giving each case a fresh instance
                // without Create.
                var vm = (MainVM)Activator.CreateInstance(typeof(MainVM), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { clientId }, null);
                var raised = new List<string>();
                vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

                await vm.Connect();

                Assert.Equal(ClientState.Error, vm.ClientState);
                Assert.Equal(message, vm.ErrorMessage);
                Assert.Equal(new[] { "ClientState", "ClientState", "ErrorMessage" }, raised);
                Assert.False(await vm.AllowAsync());
            }
        }
    }
}
