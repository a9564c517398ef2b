namespace PdfSigner4JG.GetVersionWS {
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
    [System.Web.Services.WebServiceBindingAttribute(Name="GetVersionSoap", Namespace="http://updates.example/videoFiles/")]
    public partial class GetVersion : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionJGOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionJSOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionSTOperationCompleted;
        
        /// <remarks/>
        public event GetVersionCompletedEventHandler GetVersionCompleted;
        
        /// <remarks/>
        public event GetVersionJGCompletedEventHandler GetVersionJGCompleted;
        
        /// <remarks/>
        public event GetVersionJSCompletedEventHandler GetVersionJSCompleted;
        
        /// <remarks/>
        public event GetVersionSTCompletedEventHandler GetVersionSTCompleted;
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.WebMethodAttribute(MessageName="GetVersion1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updates.example/videoFiles/GetVersion", RequestElementName="GetVersion", RequestNamespace="http://updates.example/videoFiles/", ResponseElementName="GetVersionResponse", ResponseNamespace="http://updates.example/videoFiles/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetVersionResult")]
        public string[] GetVersion1(string proType, string code, string softInfo, string key, int nMinutes) {
            object[] results = this.Invoke("GetVersion1", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVersion(string proType, string code, string softInfo, string key, int nMinutes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersion1", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndGetVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetVersionAsync(string proType, string code, string softInfo, string key, int nMinutes) {
            this.GetVersionAsync(proType, code, softInfo, key, nMinutes, null);
        }
        
        /// <remarks/>
        public void GetVersionAsync(string proType, string code, string softInfo, string key, int nMinutes, object userState) {
            if ((this.GetVersionOperationCompleted == null)) {
                this.GetVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionOperationCompleted);
            }
            this.InvokeAsync("GetVersion1", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes}, this.GetVersionOperationCompleted, userState);
        }
        
        private void OnGetVersionOperationCompleted(object arg) {
            if ((this.GetVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionCompleted(this, new GetVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updates.example/videoFiles/GetVersionJG", RequestNamespace="http://updates.example/videoFiles/", ResponseNamespace="http://updates.example/videoFiles/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetVersionJG(string proType, string code, string softInfo, string key, int nMinutes) {
            object[] results = this.Invoke("GetVersionJG", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVersionJG(string proType, string code, string softInfo, string key, int nMinutes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersionJG", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndGetVersionJG(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetVersionJGAsync(string proType, string code, string softInfo, string key, int nMinutes) {
            this.GetVersionJGAsync(proType, code, softInfo, key, nMinutes, null);
        }
        
        /// <remarks/>
        public void GetVersionJGAsync(string proType, string code, string softInfo, string key, int nMinutes, object userState) {
            if ((this.GetVersionJGOperationCompleted == null)) {
                this.GetVersionJGOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionJGOperationCompleted);
            }
            this.InvokeAsync("GetVersionJG", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes}, this.GetVersionJGOperationCompleted, userState);
        }
        
        private void OnGetVersionJGOperationCompleted(object arg) {
            if ((this.GetVersionJGCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionJGCompleted(this, new GetVersionJGCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updates.example/videoFiles/GetVersionJS", RequestNamespace="http://updates.example/videoFiles/", ResponseNamespace="http://updates.example/videoFiles/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetVersionJS(string proType, string code, string softInfo, string key, int nMinutes) {
            object[] results = this.Invoke("GetVersionJS", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVersionJS(string proType, string code, string softInfo, string key, int nMinutes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersionJS", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndGetVersionJS(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetVersionJSAsync(string proType, string code, string softInfo, string key, int nMinutes) {
            this.GetVersionJSAsync(proType, code, softInfo, key, nMinutes, null);
        }
        
        /// <remarks/>
        public void GetVersionJSAsync(string proType, string code, string softInfo, string key, int nMinutes, object userState) {
            if ((this.GetVersionJSOperationCompleted == null)) {
                this.GetVersionJSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionJSOperationCompleted);
            }
            this.InvokeAsync("GetVersionJS", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes}, this.GetVersionJSOperationCompleted, userState);
        }
        
        private void OnGetVersionJSOperationCompleted(object arg) {
            if ((this.GetVersionJSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionJSCompleted(this, new GetVersionJSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updates.example/videoFiles/GetVersionST", RequestNamespace="http://updates.example/videoFiles/", ResponseNamespace="http://updates.example/videoFiles/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetVersionST(string proType, string code, string softInfo, string key, int nMinutes) {
            object[] results = this.Invoke("GetVersionST", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVersionST(string proType, string code, string softInfo, string key, int nMinutes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersionST", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndGetVersionST(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetVersionSTAsync(string proType, string code, string softInfo, string key, int nMinutes) {
            this.GetVersionSTAsync(proType, code, softInfo, key, nMinutes, null);
        }
        
        /// <remarks/>
        public void GetVersionSTAsync(string proType, string code, string softInfo, string key, int nMinutes, object userState) {
            if ((this.GetVersionSTOperationCompleted == null)) {
                this.GetVersionSTOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionSTOperationCompleted);
            }
            this.InvokeAsync("GetVersionST", new object[] {
                        proType,
                        code,
                        softInfo,
                        key,
                        nMinutes}, this.GetVersionSTOperationCompleted, userState);
        }
        
        private void OnGetVersionSTOperationCompleted(object arg) {
            if ((this.GetVersionSTCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionSTCompleted(this, new GetVersionSTCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    public delegate void GetVersionCompletedEventHandler(object sender, GetVersionCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void GetVersionJGCompletedEventHandler(object sender, GetVersionJGCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void GetVersionJSCompletedEventHandler(object sender, GetVersionJSCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void GetVersionSTCompletedEventHandler(object sender, GetVersionSTCompletedEventArgs e);
}
