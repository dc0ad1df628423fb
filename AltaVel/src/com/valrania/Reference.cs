namespace AltaVel.com.valrania {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="serverBinding", Namespace="urn:server")]
    public partial class server : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback saveDatosOperationCompleted;
        
        private System.Threading.SendOrPostCallback listaPxOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public server() {
            this.Url = global::AltaVel.Properties.Settings.Default.AltaVel_com_valrania_server;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event saveDatosCompletedEventHandler saveDatosCompleted;
        
        /// <remarks/>
        public event listaPxCompletedEventHandler listaPxCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:server#saveDatos", RequestNamespace="urn:server", ResponseNamespace="urn:server")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string saveDatos(string user, string pass, string id_px, string json) {
            object[] results = this.Invoke("saveDatos", new object[] {
                        user,
                        pass,
                        id_px,
                        json});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void saveDatosAsync(string user, string pass, string id_px, string json) {
            this.saveDatosAsync(user, pass, id_px, json, null);
        }
        
        /// <remarks/>
        public void saveDatosAsync(string user, string pass, string id_px, string json, object userState) {
            if ((this.saveDatosOperationCompleted == null)) {
                this.saveDatosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveDatosOperationCompleted);
            }
            this.InvokeAsync("saveDatos", new object[] {
                        user,
                        pass,
                        id_px,
                        json}, this.saveDatosOperationCompleted, userState);
        }
        
        private void OnsaveDatosOperationCompleted(object arg) {
            if ((this.saveDatosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveDatosCompleted(this, new saveDatosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:server#listaPx", RequestNamespace="urn:server", ResponseNamespace="urn:server")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string listaPx(string user, string pass, string px) {
            object[] results = this.Invoke("listaPx", new object[] {
                        user,
                        pass,
                        px});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void listaPxAsync(string user, string pass, string px) {
            this.listaPxAsync(user, pass, px, null);
        }
        
        /// <remarks/>
        public void listaPxAsync(string user, string pass, string px, object userState) {
            if ((this.listaPxOperationCompleted == null)) {
                this.listaPxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistaPxOperationCompleted);
            }
            this.InvokeAsync("listaPx", new object[] {
                        user,
                        pass,
                        px}, this.listaPxOperationCompleted, userState);
        }
        
        private void OnlistaPxOperationCompleted(object arg) {
            if ((this.listaPxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listaPxCompleted(this, new listaPxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void saveDatosCompletedEventHandler(object sender, saveDatosCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class saveDatosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal saveDatosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void listaPxCompletedEventHandler(object sender, listaPxCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class listaPxCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal listaPxCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
