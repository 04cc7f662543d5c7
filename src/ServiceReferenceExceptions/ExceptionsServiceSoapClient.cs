namespace Blackboard_Calculator_WP7.ServiceReferenceExceptions {
    #pragma warning disable 1591
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ExceptionsServiceSoapClient : System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>, Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap {
        
        private System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.BeginOperationDelegate onBeginHandleExceptionDelegate;
        
        private System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.EndOperationDelegate onEndHandleExceptionDelegate;
        
        private System.Threading.SendOrPostCallback onHandleExceptionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public ExceptionsServiceSoapClient() {
        }
        
        public ExceptionsServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ExceptionsServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExceptionsServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExceptionsServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionCompletedEventArgs> HandleExceptionCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap.BeginHandleException(Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHandleException(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginHandleException(string DeviceUniqueId, string DeviceName, string UserLiveID, string ApplicationID, string ApplicationVersion, string DeviceFirmwareVersion, string DeviceHardwareVersion, string DeviceTotalMemory, string DeviceLocale, string Message, string Source, string StackTrace, string TargetSiteName, string InnerException, string CustomData, System.AsyncCallback callback, object asyncState) {
            Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionRequest inValue = new Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionRequest();
            inValue.Body = new Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionRequestBody();
            inValue.Body.DeviceUniqueId = DeviceUniqueId;
            inValue.Body.DeviceName = DeviceName;
            inValue.Body.UserLiveID = UserLiveID;
            inValue.Body.ApplicationID = ApplicationID;
            inValue.Body.ApplicationVersion = ApplicationVersion;
            inValue.Body.DeviceFirmwareVersion = DeviceFirmwareVersion;
            inValue.Body.DeviceHardwareVersion = DeviceHardwareVersion;
            inValue.Body.DeviceTotalMemory = DeviceTotalMemory;
            inValue.Body.DeviceLocale = DeviceLocale;
            inValue.Body.Message = Message;
            inValue.Body.Source = Source;
            inValue.Body.StackTrace = StackTrace;
            inValue.Body.TargetSiteName = TargetSiteName;
            inValue.Body.InnerException = InnerException;
            inValue.Body.CustomData = CustomData;
            return ((Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap)(this)).BeginHandleException(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionResponse Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap.EndHandleException(System.IAsyncResult result) {
            return base.Channel.EndHandleException(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndHandleException(System.IAsyncResult result) {
            Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionResponse retVal = ((Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap)(this)).EndHandleException(result);
            return retVal.Body.HandleExceptionResult;
        }
        
        private System.IAsyncResult OnBeginHandleException(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string DeviceUniqueId = ((string)(inValues[0]));
            string DeviceName = ((string)(inValues[1]));
            string UserLiveID = ((string)(inValues[2]));
            string ApplicationID = ((string)(inValues[3]));
            string ApplicationVersion = ((string)(inValues[4]));
            string DeviceFirmwareVersion = ((string)(inValues[5]));
            string DeviceHardwareVersion = ((string)(inValues[6]));
            string DeviceTotalMemory = ((string)(inValues[7]));
            string DeviceLocale = ((string)(inValues[8]));
            string Message = ((string)(inValues[9]));
            string Source = ((string)(inValues[10]));
            string StackTrace = ((string)(inValues[11]));
            string TargetSiteName = ((string)(inValues[12]));
            string InnerException = ((string)(inValues[13]));
            string CustomData = ((string)(inValues[14]));
            return this.BeginHandleException(DeviceUniqueId, DeviceName, UserLiveID, ApplicationID, ApplicationVersion, DeviceFirmwareVersion, DeviceHardwareVersion, DeviceTotalMemory, DeviceLocale, Message, Source, StackTrace, TargetSiteName, InnerException, CustomData, callback, asyncState);
        }
        
        private object[] OnEndHandleException(System.IAsyncResult result) {
            string retVal = this.EndHandleException(result);
            return new object[] {
                    retVal};
        }
        
        private void OnHandleExceptionCompleted(object state) {
            if ((this.HandleExceptionCompleted != null)) {
                System.ServiceModel.ClientBase<ExceptionsServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ExceptionsServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.HandleExceptionCompleted(this, new HandleExceptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void HandleExceptionAsync(string DeviceUniqueId, string DeviceName, string UserLiveID, string ApplicationID, string ApplicationVersion, string DeviceFirmwareVersion, string DeviceHardwareVersion, string DeviceTotalMemory, string DeviceLocale, string Message, string Source, string StackTrace, string TargetSiteName, string InnerException, string CustomData) {
            this.HandleExceptionAsync(DeviceUniqueId, DeviceName, UserLiveID, ApplicationID, ApplicationVersion, DeviceFirmwareVersion, DeviceHardwareVersion, DeviceTotalMemory, DeviceLocale, Message, Source, StackTrace, TargetSiteName, InnerException, CustomData, null);
        }
        
        public void HandleExceptionAsync(string DeviceUniqueId, string DeviceName, string UserLiveID, string ApplicationID, string ApplicationVersion, string DeviceFirmwareVersion, string DeviceHardwareVersion, string DeviceTotalMemory, string DeviceLocale, string Message, string Source, string StackTrace, string TargetSiteName, string InnerException, string CustomData, object userState) {
            if ((this.onBeginHandleExceptionDelegate == null)) {
                this.onBeginHandleExceptionDelegate = new System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.BeginOperationDelegate(this.OnBeginHandleException);
            }
            if ((this.onEndHandleExceptionDelegate == null)) {
                this.onEndHandleExceptionDelegate = new System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.EndOperationDelegate(this.OnEndHandleException);
            }
            if ((this.onHandleExceptionCompletedDelegate == null)) {
                this.onHandleExceptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHandleExceptionCompleted);
            }
            base.InvokeAsync(this.onBeginHandleExceptionDelegate, new object[] {
                        DeviceUniqueId,
                        DeviceName,
                        UserLiveID,
                        ApplicationID,
                        ApplicationVersion,
                        DeviceFirmwareVersion,
                        DeviceHardwareVersion,
                        DeviceTotalMemory,
                        DeviceLocale,
                        Message,
                        Source,
                        StackTrace,
                        TargetSiteName,
                        InnerException,
                        CustomData}, this.onEndHandleExceptionDelegate, this.onHandleExceptionCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<ExceptionsServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ExceptionsServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<ExceptionsServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ExceptionsServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap CreateChannel() {
            return new ExceptionsServiceSoapClientChannel(this);
        }
        
        private class ExceptionsServiceSoapClientChannel : System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>.ChannelBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap>, Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap {
            
            public ExceptionsServiceSoapClientChannel(System.ServiceModel.ClientBase<Blackboard_Calculator_WP7.ServiceReferenceExceptions.ExceptionsServiceSoap> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginHandleException(Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("HandleException", _args, callback, asyncState);
                return _result;
            }
            
            public Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionResponse EndHandleException(System.IAsyncResult result) {
                object[] _args = new object[0];
                Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionResponse _result = ((Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionResponse)(base.EndInvoke("HandleException", _args, result)));
                return _result;
            }
        }
    }
    #pragma warning restore 1591
}
