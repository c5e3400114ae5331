namespace SpeechServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    public partial class SpeechServiceClient : System.ServiceModel.ClientBase<SpeechServiceReference.ISpeechService>, SpeechServiceReference.ISpeechService {
        
        public SpeechServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Threading.Tasks.Task<SpeechServiceReference.ResultCode> TestAsync() {
            return base.Channel.TestAsync();
        }
        
        public System.Threading.Tasks.Task<SpeechServiceReference.ResultCode> StartVoiceprintVerificationForCallAsync(long callId, int channel) {
            return base.Channel.StartVoiceprintVerificationForCallAsync(callId, channel);
        }
        
        public System.Threading.Tasks.Task<SpeechServiceReference.CheckVoiceprintVerificationForCallResponse> CheckVoiceprintVerificationForCallAsync(SpeechServiceReference.CheckVoiceprintVerificationForCallRequest request) {
            return base.Channel.CheckVoiceprintVerificationForCallAsync(request);
        }
        
        public System.Threading.Tasks.Task<SpeechServiceReference.ResultCode> StopVoiceprintVerificationForCallAsync(long callId, int channel) {
            return base.Channel.StopVoiceprintVerificationForCallAsync(callId, channel);
        }
    }
}
