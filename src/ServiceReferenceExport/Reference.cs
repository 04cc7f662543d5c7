namespace Blackboard_Calculator_WP7.ServiceReferenceExport {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="blackboardcalculator", ConfigurationName="ServiceReferenceExport.ExportServiceSoap")]
    public interface ExportServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="blackboardcalculator/ExportFile", ReplyAction="*")]
        System.IAsyncResult BeginExportFile(Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileRequest request, System.AsyncCallback callback, object asyncState);
        
        Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileResponse EndExportFile(System.IAsyncResult result);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ExportFileRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ExportFile", Namespace="blackboardcalculator", Order=0)]
        public Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileRequestBody Body;
        
        public ExportFileRequest() {
        }
        
        public ExportFileRequest(Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileRequestBody Body) {
            this.Body = Body;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="blackboardcalculator")]
    public partial class ExportFileRequestBody {
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string excelContent;
        
        public ExportFileRequestBody() {
        }
        
        public ExportFileRequestBody(string excelContent) {
            this.excelContent = excelContent;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ExportFileResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ExportFileResponse", Namespace="blackboardcalculator", Order=0)]
        public Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileResponseBody Body;
        
        public ExportFileResponse() {
        }
        
        public ExportFileResponse(Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileResponseBody Body) {
            this.Body = Body;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="blackboardcalculator")]
    public partial class ExportFileResponseBody {
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExportFileResult;
        
        public ExportFileResponseBody() {
        }
        
        public ExportFileResponseBody(string ExportFileResult) {
            this.ExportFileResult = ExportFileResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ExportFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ExportFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ExportServiceSoapClient : System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExport.ExportServiceSoap>, Blackboard_Calculator_WP7.ServiceReferenceExport.ExportServiceSoap {
        
        private System.ServiceModel.ClientBase<ExportServiceSoap>.BeginOperationDelegate onBeginExportFileDelegate;

        private System.ServiceModel.ClientBase<ExportServiceSoap>.EndOperationDelegate onEndExportFileDelegate;

        private System.Threading.SendOrPostCallback onExportFileCompletedDelegate;

        private System.ServiceModel.ClientBase<ExportServiceSoap>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<ExportServiceSoap>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<ExportServiceSoap>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<ExportServiceSoap>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public ExportServiceSoapClient() {
        }
        
        public ExportServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ExportServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExportServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExportServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Gets or sets the cookie container used when communicating with the service.
        /// </summary>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieCon" +
                            "tainerBindingElement.");
                }
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<ExportFileCompletedEventArgs> ExportFileCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ExportServiceSoap.BeginExportFile(Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportFile(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginExportFile(string excelContent, System.AsyncCallback callback, object asyncState) {
            Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileRequest inValue = new Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileRequest();
            inValue.Body = new Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileRequestBody();
            inValue.Body.excelContent = excelContent;
            return ((Blackboard_Calculator_WP7.ServiceReferenceExport.ExportServiceSoap)(this)).BeginExportFile(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileResponse Blackboard_Calculator_WP7.ServiceReferenceExport.ExportServiceSoap.EndExportFile(System.IAsyncResult result) {
            return base.Channel.EndExportFile(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndExportFile(System.IAsyncResult result) {
            Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileResponse retVal = ((Blackboard_Calculator_WP7.ServiceReferenceExport.ExportServiceSoap)(this)).EndExportFile(result);
            return retVal.Body.ExportFileResult;
        }
        
        private System.IAsyncResult OnBeginExportFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string excelContent = ((string)(inValues[0]));
            return this.BeginExportFile(excelContent, callback, asyncState);
        }
        
        private object[] OnEndExportFile(System.IAsyncResult result) {
            string retVal = this.EndExportFile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExportFileCompleted(object state) {
            if ((this.ExportFileCompleted != null)) {
                System.ServiceModel.ClientBase<ExportServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ExportServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportFileCompleted(this, new ExportFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ExportFileAsync(string excelContent) {
            this.ExportFileAsync(excelContent, null);
        }
        
        /// <remarks/>
        public void ExportFileAsync(string excelContent, object userState) {
            if ((this.onBeginExportFileDelegate == null)) {
                this.onBeginExportFileDelegate = new System.ServiceModel.ClientBase<ExportServiceSoap>.BeginOperationDelegate(this.OnBeginExportFile);
            }
            if ((this.onEndExportFileDelegate == null)) {
                this.onEndExportFileDelegate = new System.ServiceModel.ClientBase<ExportServiceSoap>.EndOperationDelegate(this.OnEndExportFile);
            }
            if ((this.onExportFileCompletedDelegate == null)) {
                this.onExportFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportFileCompleted);
            }
            base.InvokeAsync(this.onBeginExportFileDelegate, new object[] {
                        excelContent}, this.onEndExportFileDelegate, this.onExportFileCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<ExportServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ExportServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <remarks/>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<ExportServiceSoap>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<ExportServiceSoap>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<ExportServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ExportServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <remarks/>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ExportServiceSoap>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ExportServiceSoap>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Blackboard_Calculator_WP7.ServiceReferenceExport.ExportServiceSoap CreateChannel() {
            return new ExportServiceSoapClientChannel(this);
        }
        
        private class ExportServiceSoapClientChannel : ChannelBase<ExportServiceSoap>, ExportServiceSoap {
            
            public ExportServiceSoapClientChannel(System.ServiceModel.ClientBase<ExportServiceSoap> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginExportFile(Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ExportFile", _args, callback, asyncState);
                return _result;
            }
            
            public Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileResponse EndExportFile(System.IAsyncResult result) {
                object[] _args = new object[0];
                Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileResponse _result = ((Blackboard_Calculator_WP7.ServiceReferenceExport.ExportFileResponse)(base.EndInvoke("ExportFile", _args, result)));
                return _result;
            }
        }
    }
}
