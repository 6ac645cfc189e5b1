/*
 * Logs one event two ways and prints each outcome: through soldenor.License.Client, whose result
 * or error arrives through its Success and Error handlers, and through LicenseServiceClient, whose
 * LogEvent reply is printed directly.
 */
namespace Example
{
    using System;

    // Usage: Example.exe CUSTOMER PASSWORD PRODUCT VERSION MESSAGE (the first three are GUIDs)
    class Program
    {
        static void Main(string[] args)
        {
            Guid customer = new Guid(args[0]);
            Guid product = new Guid(args[2]);
            soldenor.License.Client client = new soldenor.License.Client(customer, new Guid(args[1]));
            // Both handlers are attached before LogEvent, so an outcome raised during that call is
            // still printed.
            client.Success += result => System.Console.WriteLine("Client: " + result);
            client.Error += error => System.Console.WriteLine("Client error: " + error);
            client.LogEvent(product, args[3], args[4]);

            LicenseServiceClient service = new LicenseServiceClient();
            // This call passes machine and user from the environment itself, while Client is given
            // neither.
            System.Console.WriteLine("LicenseServiceClient: " + service.LogEvent(customer, product, args[3], System.Environment.MachineName, System.Environment.UserName, args[4], System.DateTime.Now));
        }
    }
}
