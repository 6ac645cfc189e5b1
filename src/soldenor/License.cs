/*
 * Sends usage events as JSON to a license server over HTTP. Client sets up one WebClient in its
 * constructor, with Basic authorization built from the user GUID, the default proxy and a
 * user-agent, after changing a framework-wide header-parsing setting through reflection. LogEvent
 * fills a Usage record from the caller's values and the current machine and user, serializes it
 * and PUTs it to a URL built from the LicenseServer app setting. The outcome is reported only
 * through the Success and Error events.
 */
namespace soldenor
{
    using System.Runtime.Serialization;
    using System.Linq;
    using System.Text;
    using System;
    using System.Net;
    using System.Reflection;

    namespace License
    {
        [DataContractAttribute()]
        public class UUID
        {
            [DataMemberAttribute()]
            public string[] uuids { get; set; }
        }

        /// <summary>
        /// This is the JSON request body, and each property name becomes a JSON key as written.
        /// With no Order given, DataContractJsonSerializer writes the members in alphabetical
        /// order: login, machine, message, product, version.
        /// </summary>
        [DataContractAttribute()]
        [Serializable]
        public class Usage
        {
            [DataMemberAttribute()]
            public string product { get; set; }
            [DataMemberAttribute()]
            public string version { get; set; }
            [DataMemberAttribute()]
            public string machine { get; set; }
            [DataMemberAttribute()]
            public string login { get; set; }
            [DataMemberAttribute()]
            public string message { get; set; }
        }

        public class Client
        {
            private string username;
            /// <summary>
            /// Every LogEvent call on this Client goes through this one instance. WebClient refuses
            /// a new request while another is still running on it.
            /// </summary>
            WebClient wc = new WebClient();
            public Client(Guid userName, Guid password)
            {
                // The return value is ignored, so construction goes ahead even if the setting
                // could not be changed.
                ToggleAllowUnsafeHeaderParsing(true);
                username = userName.ToString();
                NetworkCredential credential = new NetworkCredential(username, username);
                // The credential has an empty Domain here, so the buffer is just "user:password",
                // with the GUID text on both sides of the colon.
                string credentialBuffer = (credential.Domain != null && credential.Domain.Length > 0 ? credential.Domain + @"\" : string.Empty) + credential.UserName + ":" + credential.Password;
                credentialBuffer = System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(credentialBuffer));
                wc.Credentials = credential;
                wc.Proxy = WebRequest.DefaultWebProxy;
                wc.Proxy.Credentials = CredentialCache.DefaultCredentials;
                wc.Headers.Add("user-agent", "VENDOR License");
                // Setting the header directly sends Basic auth on the first request instead of
                // waiting for a 401 challenge.
                wc.Headers["Authorization"] = "Basic " + credentialBuffer;

            }

            private void wc_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
            {
                if (e.Error == null && e.Result == "ok")
                {
                    if (Success != null)
                    {
                        Success(e.Result);
                        return;
                    }
                }
                else if (Error != null) Error(e.Error != null ? e.Error.Message : e.Result);
            }

            /// <summary>
            /// This call is synchronous and blocks until the PUT finishes or fails. Success fires
            /// only when the response body is exactly "ok". Any other body, or any exception
            /// (including the WebException thrown for HTTP error codes), goes to Error as text. If
            /// no handlers are attached, the outcome is dropped.
            /// </summary>
            public void LogEvent(Guid product, string version, string message)
            {
                Usage u = new Usage()
                {
                    machine = System.Environment.MachineName,
                    product = product.ToString(),
                    login = System.Environment.UserName,
                    version = version,
                    message = message
                };
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Usage));
                ser.WriteObject(stream, u);
                var bytes = stream.ToArray();
                var str = Encoding.Default.GetString(bytes);
                Uri eventUrl = new System.Uri((System.Configuration.ConfigurationManager.AppSettings["LicenseServer"] ?? "https://cloud.vendor.example/license") + "/_design/log/_update/log/" + Guid.NewGuid());
                try
                {
                    var response = wc.UploadString(eventUrl, "PUT", str);
                    if (response == "ok")
                    {
                        if (Success != null) Success(response);
                    }
                    else
                    {
                        if (Error != null) Error(response);
                    }
                }
                catch (Exception ex)
                {
                    if (Error != null) Error(ex.Message);
                }
            }


            /// <summary>
            /// Returns true only when the internal type, its static Section instance and the
            /// private field are all found. In every other case it returns false and changes
            /// nothing.
            /// </summary>
            private bool ToggleAllowUnsafeHeaderParsing(bool enable)
            {
                //Get the assembly that contains the internal class
                Assembly assembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
                if (assembly != null)
                {
                    //Use the assembly in order to get the internal type for the internal class
                    Type settingsSectionType = assembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                    if (settingsSectionType != null)
                    {
                        //Use the internal static property to get an instance of the internal settings class.
                        //If the static instance isn't created allready the property will create it for us.
                        object anInstance = settingsSectionType.InvokeMember("Section",
                          System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.NonPublic, null, null, new object[] { });
                        if (anInstance != null)
                        {
                            //Locate the private bool field that tells the framework is unsafe header parsing should be allowed or not
                            System.Reflection.FieldInfo aUseUnsafeHeaderParsing = settingsSectionType.GetField("useUnsafeHeaderParsing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                            if (aUseUnsafeHeaderParsing != null)
                            {
                                // The instance is the shared static section, so the change applies
                                // to later requests across the process, not only to this client.
                                aUseUnsafeHeaderParsing.SetValue(anInstance, enable);
                                return true;
                            }
                        }
                    }
                }
                return false;
            }

            public event Action<string> Error;
            public event Action<string> Success;
        }
    }
}
