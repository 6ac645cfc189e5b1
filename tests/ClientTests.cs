namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Xunit;

    // Needs the CouchDB stand-in running with Customer registered: see the README's test command.
    public class ClientTests
    {
        public const string Customer = "0b0e6a7c-5d1f-4c3a-9e2b-7a4d8c6f1e20";

        /// <summary>
        /// Mirrors the JSON of CouchDB's _all_docs reply with include_docs, where each row's doc
        /// holds one stored document, read here as a Usage.
        /// </summary>
        [DataContract]
        class AllDocs
        {
            [DataMember] public Row[] rows { get; set; }
        }

        [DataContract]
        class Row
        {
            [DataMember] public soldenor.License.Usage doc { get; set; }
        }

        static List<string> LogEvent(Guid customer, Guid product, string message)
        {
            List<string> outcomes = new List<string>();
            soldenor.License.Client client = new soldenor.License.Client(customer, Guid.NewGuid());
            client.Success += result => outcomes.Add("Success " + result);
            client.Error += error => outcomes.Add("Error " + error);
            client.LogEvent(product, "1.2", message);
            return outcomes;
        }

        [Fact]
        public void RegisteredCustomerStoresTheEvent()
        {
            Guid product = Guid.NewGuid();
            Assert.Equal(new[] { "Success ok" }, LogEvent(new Guid(Customer), product, "café"));

            byte[] reply = new System.Net.WebClient().DownloadData("http://127.0.0.1:5984/license/_all_docs?include_docs=true");
            AllDocs all = (AllDocs)new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(AllDocs)).ReadObject(new System.IO.MemoryStream(reply));
            // Single throws unless exactly one document has this product; the fresh product GUID
            // picks out this run's document even when earlier runs left others behind.
            soldenor.License.Usage usage = all.rows.Select(row => row.doc).Single(doc => doc.product == product.ToString());
            Assert.Equal("1.2", usage.version);
            Assert.Equal("café", usage.message);
            Assert.Equal(Environment.MachineName, usage.machine);
            // Client is given neither machine nor login, so it must fill both in from the
            // environment it runs in.
            Assert.Equal(Environment.UserName, usage.login);
        }

        [Fact]
        public void UnknownCustomerGetsTheServersError()
        {
            Assert.Equal(new[] { "Error The remote server returned an error: (401) Unauthorized." }, LogEvent(Guid.NewGuid(), Guid.NewGuid(), "café"));
        }
    }
}
