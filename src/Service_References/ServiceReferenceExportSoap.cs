namespace Blackboard_Calculator_WP7.ServiceReferenceExport {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="blackboardcalculator", ConfigurationName="ServiceReferenceExport.ExportServiceSoap")]
    public interface ExportServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="blackboardcalculator/ExportFile", ReplyAction="*")]
        System.IAsyncResult BeginExportFile(ExportFileRequest request, System.AsyncCallback callback, object asyncState);
        
        ExportFileResponse EndExportFile(System.IAsyncResult result);
    }

}
