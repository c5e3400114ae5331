namespace QuadaZa.SpeechAPI.Controllers
{
    using Microsoft.AspNetCore.Mvc;
    using System.Threading.Tasks;
    using SpeechServiceReference;
    using System;

    /// <summary>
    /// Responses may be cached for one second per User-Agent, so repeated polls within that second
    /// can return an earlier answer.
    /// </summary>
    [Produces("application/json")]
    [Route("Call")]
    [SpeechServiceResourceFilter]
    [ResponseCache(Duration = 1, VaryByHeader = "User-Agent")]
    public class CallController : Controller
    {
        /// <summary>
        /// Test whether a Speech connection has been established.
        /// </summary>
        /// <returns>Returns a JSON ResultCodeResult.</returns>
        [HttpGet("Test")]
        [ProducesResponseType(200, Type = typeof(bool))]
        [ProducesResponseType(400, Type = typeof(ResultCodeResult.Object))]
        public async Task<IActionResult> Test()
        {
            // The backend's ResultCode is returned as is, including its failure codes.
            ResultCode result = await SpeechService.Client.TestAsync();
            return new ResultCodeResult(result);
        }

        /// <summary>
        /// Start Voiceprint Verification (VV) on an active call on a certain channel.
        /// </summary>
        /// <param name="callid">unique ID for an active call</param>
        /// <param name="channel">channel identifier for an active call</param>
        /// <param name="maxRetries">maximum number of retries to start VV (0 for no retries)</param>
        /// <returns>Returns a JSON ResultCodeResult.</returns>
        [HttpPost("{callid}/VerifyVoiceprint/{channel}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400, Type = typeof(ResultCodeResult.Object))]
        public async Task<IActionResult> StartVoiceprintVerificationForCall(long callid, int channel, int maxRetries = 10)
        {
            // With the default maxRetries of 10 this makes at most 11 backend calls and waits
            // about 2.5 seconds in total. Zero or a negative value means a single attempt. The
            // loop retries only on UnknownObject; any other code ends it at once. If the client
            // disconnects, the delay throws a cancellation instead of returning a code.
            ResultCode result = await SpeechService.Client.StartVoiceprintVerificationForCallAsync(callid, channel);

            // Retry while the call is not yet known.
            for (int i = 0; i < maxRetries & result == ResultCode.UnknownObject; i++)
            {
                // Wait .25 sec.
                await Task.Delay(250, HttpContext.RequestAborted);

                // Retry.
                result = await SpeechService.Client.StartVoiceprintVerificationForCallAsync(callid, channel);

            }
            // This may still be UnknownObject once the retries are used up, and it is passed back
            // to the caller unchanged.
            return new ResultCodeResult(result);
        }

        /// <summary>
        /// Check the Voiceprint Verification (VV) result on an active call on a certain channel.
        /// </summary>
        /// <param name="callid">unique ID for an active call</param>
        /// <param name="channel">channel identifier for an active call</param>
        /// <param name="voiceprintid">voiceprint id</param>
        [HttpGet("{callid}/VerifyVoiceprint/{channel}")]
        [ProducesResponseType(200, Type = typeof(CheckVoiceprintResult))]
        [ProducesResponseType(400, Type = typeof(ResultCodeResult.Object))]
        public async Task<IActionResult> CheckVoiceprintVerificationForCall(long callid, int channel, string voiceprintid)
        {
            CheckVoiceprintVerificationForCallResponse result = await SpeechService.Client.CheckVoiceprintVerificationForCallAsync(
                new CheckVoiceprintVerificationForCallRequest {callId = callid, channel = channel, voiceprintId = voiceprintid});

            // Only Success carries a usable verification payload. Every other code is returned on
            // its own, and the payload is dropped.
            if (result.CheckVoiceprintVerificationForCallResult != ResultCode.Success)
            {
                return new ResultCodeResult(result.CheckVoiceprintVerificationForCallResult);
            }

            // The backend's result object is returned as it stands, with no mapping applied.
            return new ObjectResult(result.result);
        }

        /// <summary>
        /// Stop Voiceprint Verification (VV) on an active call on a certain channel.
        /// </summary>
        /// <param name="callid">unique ID for an active call</param>
        /// <param name="channel">channel identifier for an active call</param>
        [HttpDelete("{callid}/VerifyVoiceprint/{channel}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400, Type = typeof(ResultCodeResult.Object))]
        public async Task<IActionResult> StopVoiceprintVerificationForCall(long callid, int channel)
        {
            // Stopping does not retry, unlike starting, so an unknown call is reported straight
            // away.
            ResultCode result = await SpeechService.Client.StopVoiceprintVerificationForCallAsync(callid, channel);
            return new ResultCodeResult(result);
        }
    }
}
