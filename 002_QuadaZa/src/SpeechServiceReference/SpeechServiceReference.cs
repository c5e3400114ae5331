namespace SpeechServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckVoiceprintResult", Namespace="http://schemas.datacontract.org/2004/07/QuadaZa")]
    public class CheckVoiceprintResult {
        
        private float ConfidenceLevelField;
        
        private float UtteranceLengthField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float ConfidenceLevel {
            get {
                return this.ConfidenceLevelField;
            }
            set {
                this.ConfidenceLevelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float UtteranceLength {
            get {
                return this.UtteranceLengthField;
            }
            set {
                this.UtteranceLengthField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckVoiceprintVerificationForCall", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CheckVoiceprintVerificationForCallRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public long callId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int channel;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string voiceprintId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public SpeechServiceReference.CheckVoiceprintResult result;
        
        public CheckVoiceprintVerificationForCallRequest() {
        }
        
        public CheckVoiceprintVerificationForCallRequest(long callId, int channel, string voiceprintId, SpeechServiceReference.CheckVoiceprintResult result) {
            this.callId = callId;
            this.channel = channel;
            this.voiceprintId = voiceprintId;
            this.result = result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckVoiceprintVerificationForCallResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CheckVoiceprintVerificationForCallResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public SpeechServiceReference.ResultCode CheckVoiceprintVerificationForCallResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public SpeechServiceReference.CheckVoiceprintResult result;
        
        public CheckVoiceprintVerificationForCallResponse() {
        }
        
        public CheckVoiceprintVerificationForCallResponse(SpeechServiceReference.ResultCode CheckVoiceprintVerificationForCallResult, SpeechServiceReference.CheckVoiceprintResult result) {
            this.CheckVoiceprintVerificationForCallResult = CheckVoiceprintVerificationForCallResult;
            this.result = result;
        }
    }
}
