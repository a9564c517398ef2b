/*
 * Describes the SOAP bodies of four operations for a WCF client: GetVersion, GetVersionST,
 * GetVersionJG and GetHelpFile. Each request is wrapped in an element named after its operation,
 * and each response in one named after the operation plus Response, all in the same tempuri
 * namespace. Those wrapper names are what tell the operations apart. The partial classes hold only
 * public fields, which are serialized as child elements in Order sequence.
 */
namespace PdfSigner4JG.ServiceReference1 {
    
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVersion", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetVersionRequest {
        /// <summary>
        /// Order sets the sequence of elements inside the wrapper, from proType at 0 to nMinutes at
        /// 4. Renumbering changes the wire layout the service must match.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string proType;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string code;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string softInfo;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string key;
        /// <summary>
        /// nMinutes is the only non-string member. As an int it can't be null and is sent as 0 when
        /// not set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int nMinutes;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVersionResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetVersionResponse {
        /// <summary>
        /// The response wrapper holds one member, so the whole string array comes back as
        /// GetVersionResult.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string[] GetVersionResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVersionST", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetVersionSTRequest {
        /// <summary>
        /// These are the same five names, types and orders as GetVersionRequest. Only the wrapper
        /// names differ, and they pick the operation.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string proType;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string code;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string softInfo;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string key;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int nMinutes;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVersionSTResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetVersionSTResponse {
        /// <summary>
        /// The result is a string array, the same shape as GetVersionResult.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string[] GetVersionSTResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVersionJG", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetVersionJGRequest {
        /// <summary>
        /// GetVersionJG repeats the five-member layout under its own wrapper names.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string proType;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string code;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string softInfo;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string key;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int nMinutes;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVersionJGResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetVersionJGResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string[] GetVersionJGResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetHelpFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetHelpFileRequest {
        /// <summary>
        /// The help request carries the first four members only, with no nMinutes.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string proType;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string code;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string softInfo;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string key;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetHelpFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetHelpFileResponse {
        /// <summary>
        /// Unlike the version operations, the help response returns a single string rather than an
        /// array.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string GetHelpFileResult;
    }
}
