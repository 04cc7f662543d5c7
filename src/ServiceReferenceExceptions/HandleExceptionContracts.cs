namespace Blackboard_Calculator_WP7.ServiceReferenceExceptions {
    using System.Runtime.Serialization;
    using System;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HandleExceptionRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HandleException", Namespace="blackboardcalculator", Order=0)]
        public Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionRequestBody Body;
        
        public HandleExceptionRequest() {
        }
        
        public HandleExceptionRequest(Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionRequestBody Body) {
            this.Body = Body;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="blackboardcalculator")]
    public partial class HandleExceptionRequestBody {
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string DeviceUniqueId;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string DeviceName;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string UserLiveID;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string ApplicationID;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string ApplicationVersion;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string DeviceFirmwareVersion;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string DeviceHardwareVersion;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string DeviceTotalMemory;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string DeviceLocale;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string Message;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string Source;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string StackTrace;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string TargetSiteName;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string InnerException;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string CustomData;
        
        public HandleExceptionRequestBody() {
        }
        
        public HandleExceptionRequestBody(string DeviceUniqueId, string DeviceName, string UserLiveID, string ApplicationID, string ApplicationVersion, string DeviceFirmwareVersion, string DeviceHardwareVersion, string DeviceTotalMemory, string DeviceLocale, string Message, string Source, string StackTrace, string TargetSiteName, string InnerException, string CustomData) {
            this.DeviceUniqueId = DeviceUniqueId;
            this.DeviceName = DeviceName;
            this.UserLiveID = UserLiveID;
            this.ApplicationID = ApplicationID;
            this.ApplicationVersion = ApplicationVersion;
            this.DeviceFirmwareVersion = DeviceFirmwareVersion;
            this.DeviceHardwareVersion = DeviceHardwareVersion;
            this.DeviceTotalMemory = DeviceTotalMemory;
            this.DeviceLocale = DeviceLocale;
            this.Message = Message;
            this.Source = Source;
            this.StackTrace = StackTrace;
            this.TargetSiteName = TargetSiteName;
            this.InnerException = InnerException;
            this.CustomData = CustomData;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HandleExceptionResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HandleExceptionResponse", Namespace="blackboardcalculator", Order=0)]
        public Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionResponseBody Body;
        
        public HandleExceptionResponse() {
        }
        
        public HandleExceptionResponse(Blackboard_Calculator_WP7.ServiceReferenceExceptions.HandleExceptionResponseBody Body) {
            this.Body = Body;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="blackboardcalculator")]
    public partial class HandleExceptionResponseBody {
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string HandleExceptionResult;
        
        public HandleExceptionResponseBody() {
        }
        
        public HandleExceptionResponseBody(string HandleExceptionResult) {
            this.HandleExceptionResult = HandleExceptionResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class HandleExceptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public HandleExceptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
}
