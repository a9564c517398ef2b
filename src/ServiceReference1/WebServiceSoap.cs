namespace PdfSigner4JG.ServiceReference1 {
    
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.WebServiceSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface WebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetVersion", ReplyAction="*")]
        PdfSigner4JG.ServiceReference1.GetVersionResponse GetVersion(PdfSigner4JG.ServiceReference1.GetVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetVersionST", ReplyAction="*")]
        PdfSigner4JG.ServiceReference1.GetVersionSTResponse GetVersionST(PdfSigner4JG.ServiceReference1.GetVersionSTRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetVersionJG", ReplyAction="*")]
        PdfSigner4JG.ServiceReference1.GetVersionJGResponse GetVersionJG(PdfSigner4JG.ServiceReference1.GetVersionJGRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetHelpFile", ReplyAction="*")]
        PdfSigner4JG.ServiceReference1.GetHelpFileResponse GetHelpFile(PdfSigner4JG.ServiceReference1.GetHelpFileRequest request);
    }
}
