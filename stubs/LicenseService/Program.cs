// Stand-in for the vendor's WCF license service: hosts the LogEvent operation of src/Reference.cs
// (basicHttpBinding, http://127.0.0.1:8733/LicenseService), prints each event on one line
// and answers "ok". Runs until stopped.
namespace LicenseService
{
    using System;
    using System.ServiceModel;

    [ServiceContract(Name = "ILicenseService", Namespace = "http://tempuri.org/")]
    public interface ILicenseService
    {
        [OperationContract(Action = "http://tempuri.org/ILicenseService/LogEvent", ReplyAction = "http://tempuri.org/ILicenseService/LogEventResponse")]
        string LogEvent(Guid customer, Guid product, string version, string machine, string user, string message, DateTime time);
    }

    public class Program : ILicenseService
    {
        public const string Address = "http://127.0.0.1:8733/LicenseService";

        public string LogEvent(Guid customer, Guid product, string version, string machine, string user, string message, DateTime time)
        {
            string line = string.Join(" ", customer, product, version, machine, user, message, time.ToString("o"));
            Console.WriteLine(line);
            return "ok";
        }

        static void Main()
        {
            ServiceHost host = new ServiceHost(typeof(Program), new Uri(Address));
            host.AddServiceEndpoint(typeof(ILicenseService), new BasicHttpBinding(), "");
            host.Open();
            Console.WriteLine("Listening at " + Address);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
