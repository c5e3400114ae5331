/*
 * Exposes the speech engine as a WCF service. Each ISpeechService operation forwards to the
 * matching SpeechEngine method and returns its ResultCode unchanged. With
 * InstanceContextMode.Single, WCF serves every request through this one object, so concurrent
 * calls share one engine, whose lock serializes them.
 */
using System.ServiceModel;
using SpeechService;
using SpeechServiceReference;

namespace QuadaZa
{
    /// <summary>
    /// The WCF service: one instance for all calls, handing each operation to the speech engine.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SpeechServiceWCF : ISpeechService
    {
        private readonly SpeechEngine _engine;

        public SpeechServiceWCF(SpeechEngine engine)
        {
            _engine = engine;
        }

        public ResultCode Test()
        {
            return _engine.Test();
        }

        public ResultCode StartVoiceprintVerificationForCall(long callId, int channel)
        {
            return _engine.StartVoiceprintVerification(callId, channel);
        }

        /// <summary>
        /// result passes through by reference; the engine writes it only when it returns Success.
        /// </summary>
        public ResultCode CheckVoiceprintVerificationForCall(long callId, int channel, string voiceprintId, ref CheckVoiceprintResult result)
        {
            return _engine.CheckVoiceprintVerification(callId, channel, voiceprintId, ref result);
        }

        public ResultCode StopVoiceprintVerificationForCall(long callId, int channel)
        {
            return _engine.StopVoiceprintVerification(callId, channel);
        }
    }
}
