namespace Tests
{
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using Xunit;

    public class LicenseServiceClientTests
    {
        [Fact]
        public async Task EachFormOfLogEventReachesTheService()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(LicenseService.Program).Assembly.Location + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process service = Process.Start(start))
            {
                try
                {
                    // Blocks until the service's Listening line, which is printed only after the
                    // host opens, so no call is sent before the endpoint is up.
                    service.StandardOutput.ReadLine();
                    Guid customer = Guid.NewGuid(), product = Guid.NewGuid();
                    DateTime time = DateTime.Now;
                    // Rebuilds the service's printed line from the same values and the same
                    // round-trip time format, so a change to the service's layout must be made
                    // here too.
                    string received = string.Join(" ", customer, product, "1.2", "machine", "user", "café", time.ToString("o"));
                    LicenseServiceClient client = new LicenseServiceClient();

                    Assert.Equal("ok", client.LogEvent(customer, product, "1.2", "machine", "user", "café", time));
                    Assert.Equal(received, service.StandardOutput.ReadLine());

                    Assert.Equal("ok", client.EndLogEvent(client.BeginLogEvent(customer, product, "1.2", "machine", "user", "café", time, null, null)));
                    Assert.Equal(received, service.StandardOutput.ReadLine());

                    TaskCompletionSource<LogEventCompletedEventArgs> completed = new TaskCompletionSource<LogEventCompletedEventArgs>();
                    // The handler is attached before LogEventAsync so the completion cannot be
                    // missed; SetResult throws if the event fires a second time.
                    client.LogEventCompleted += (sender, e) => completed.SetResult(e);
                    client.LogEventAsync(customer, product, "1.2", "machine", "user", "café", time);
                    Assert.Equal("ok", (await completed.Task).Result);
                    Assert.Equal(received, service.StandardOutput.ReadLine());
                }
                finally
                {
                    // The service otherwise sleeps forever, so it is killed even when an assertion
                    // throws.
                    service.Kill();
                }
            }
        }
    }
}
