using System.ServiceModel;
using SpeechServiceReference;

namespace QuadaZa
{
    /// <summary>
    /// The WCF contract the SpeechAPI calls (its generated client is SpeechServiceReference.SpeechServiceClient).
    /// Synchronous, as Mono's WCF host does not serve Task-returning operations.
    /// </summary>
    [ServiceContract(Name = "ISpeechService", Namespace = "http://tempuri.org/")]
    public interface ISpeechService
    {
        [OperationContract]
        ResultCode Test();

        [OperationContract]
        ResultCode StartVoiceprintVerificationForCall(long callId, int channel);

        [OperationContract]
        ResultCode CheckVoiceprintVerificationForCall(long callId, int channel, string voiceprintId, ref CheckVoiceprintResult result);

        [OperationContract]
        ResultCode StopVoiceprintVerificationForCall(long callId, int channel);
    }
}
