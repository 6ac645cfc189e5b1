using System;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class LogEventCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    public LogEventCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class LicenseServiceClient : System.ServiceModel.ClientBase<ILicenseService>, ILicenseService {

    private System.ServiceModel.ClientBase<ILicenseService>.BeginOperationDelegate onBeginLogEventDelegate;
    
    private System.ServiceModel.ClientBase<ILicenseService>.EndOperationDelegate onEndLogEventDelegate;
    
    private System.Threading.SendOrPostCallback onLogEventCompletedDelegate;
    
    public LicenseServiceClient() {
    }
    
    public LicenseServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public LicenseServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public LicenseServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public LicenseServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public event System.EventHandler<LogEventCompletedEventArgs> LogEventCompleted;
    
    public string LogEvent(System.Guid customer, System.Guid product, string version, string machine, string user, string message, System.DateTime time) {
        return base.Channel.LogEvent(customer, product, version, machine, user, message, time);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginLogEvent(System.Guid customer, System.Guid product, string version, string machine, string user, string message, System.DateTime time, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginLogEvent(customer, product, version, machine, user, message, time, callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public string EndLogEvent(System.IAsyncResult result) {
        return base.Channel.EndLogEvent(result);
    }
    
    private System.IAsyncResult OnBeginLogEvent(object[] inValues, System.AsyncCallback callback, object asyncState) {
        System.Guid customer = ((System.Guid)(inValues[0]));
        System.Guid product = ((System.Guid)(inValues[1]));
        string version = ((string)(inValues[2]));
        string machine = ((string)(inValues[3]));
        string user = ((string)(inValues[4]));
        string message = ((string)(inValues[5]));
        System.DateTime time = ((System.DateTime)(inValues[6]));
        return this.BeginLogEvent(customer, product, version, machine, user, message, time, callback, asyncState);
    }
    
    private object[] OnEndLogEvent(System.IAsyncResult result) {
        string retVal = this.EndLogEvent(result);
        return new object[] {
                retVal};
    }
    
    private void OnLogEventCompleted(object state) {
        if ((this.LogEventCompleted != null)) {
            System.ServiceModel.ClientBase<ILicenseService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILicenseService>.InvokeAsyncCompletedEventArgs)(state));
            this.LogEventCompleted(this, new LogEventCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void LogEventAsync(System.Guid customer, System.Guid product, string version, string machine, string user, string message, System.DateTime time) {
        this.LogEventAsync(customer, product, version, machine, user, message, time, null);
    }
    
    public void LogEventAsync(System.Guid customer, System.Guid product, string version, string machine, string user, string message, System.DateTime time, object userState) {
        if ((this.onBeginLogEventDelegate == null)) {
            this.onBeginLogEventDelegate = new System.ServiceModel.ClientBase<ILicenseService>.BeginOperationDelegate(this.OnBeginLogEvent);
        }
        if ((this.onEndLogEventDelegate == null)) {
            this.onEndLogEventDelegate = new System.ServiceModel.ClientBase<ILicenseService>.EndOperationDelegate(this.OnEndLogEvent);
        }
        if ((this.onLogEventCompletedDelegate == null)) {
            this.onLogEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogEventCompleted);
        }
        base.InvokeAsync(this.onBeginLogEventDelegate, new object[] {
                    customer,
                    product,
                    version,
                    machine,
                    user,
                    message,
                    time}, this.onEndLogEventDelegate, this.onLogEventCompletedDelegate, userState);
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="ILicenseService")]
public interface ILicenseService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseService/LogEvent", ReplyAction="http://tempuri.org/ILicenseService/LogEventResponse")]
    string LogEvent(System.Guid customer, System.Guid product, string version, string machine, string user, string message, System.DateTime time);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILicenseService/LogEvent", ReplyAction="http://tempuri.org/ILicenseService/LogEventResponse")]
    System.IAsyncResult BeginLogEvent(System.Guid customer, System.Guid product, string version, string machine, string user, string message, System.DateTime time, System.AsyncCallback callback, object asyncState);
    
    string EndLogEvent(System.IAsyncResult result);
}
