namespace Blackboard_Calculator_WP7.ServiceReferenceExceptions {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="blackboardcalculator", ConfigurationName="ServiceReferenceExceptions.ExceptionsServiceSoap")]
    public interface ExceptionsServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="blackboardcalculator/HandleException", ReplyAction="*")]
        System.IAsyncResult BeginHandleException(HandleExceptionRequest request, System.AsyncCallback callback, object asyncState);
        
        HandleExceptionResponse EndHandleException(System.IAsyncResult result);
    }
}
