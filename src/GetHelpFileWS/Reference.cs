namespace PdfSigner4JG.GetHelpFileWS {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GetHelpFileSoap", Namespace="http://updates.example/videoFiles/")]
    public partial class GetHelpFile : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetHelpFileOperationCompleted;
        
        /// <remarks/>
        public event GetHelpFileCompletedEventHandler GetHelpFileCompleted;
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.WebMethodAttribute(MessageName="GetHelpFile1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updates.example/videoFiles/GetHelpFile", RequestElementName="GetHelpFile", RequestNamespace="http://updates.example/videoFiles/", ResponseElementName="GetHelpFileResponse", ResponseNamespace="http://updates.example/videoFiles/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetHelpFileResult")]
        public string GetHelpFile1(string proType, string code, string softInfo, string key) {
            object[] results = this.Invoke("GetHelpFile1", new object[] {
                        proType,
                        code,
                        softInfo,
                        key});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetHelpFile(string proType, string code, string softInfo, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetHelpFile1", new object[] {
                        proType,
                        code,
                        softInfo,
                        key}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetHelpFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetHelpFileAsync(string proType, string code, string softInfo, string key) {
            this.GetHelpFileAsync(proType, code, softInfo, key, null);
        }
        
        /// <remarks/>
        public void GetHelpFileAsync(string proType, string code, string softInfo, string key, object userState) {
            if ((this.GetHelpFileOperationCompleted == null)) {
                this.GetHelpFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetHelpFileOperationCompleted);
            }
            this.InvokeAsync("GetHelpFile1", new object[] {
                        proType,
                        code,
                        softInfo,
                        key}, this.GetHelpFileOperationCompleted, userState);
        }
        
        private void OnGetHelpFileOperationCompleted(object arg) {
            if ((this.GetHelpFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetHelpFileCompleted(this, new GetHelpFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void GetHelpFileCompletedEventHandler(object sender, GetHelpFileCompletedEventArgs e);
}
