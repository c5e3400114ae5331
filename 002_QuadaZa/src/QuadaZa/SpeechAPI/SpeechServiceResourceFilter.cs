/*
 * Resource filter attribute that answers a request with a 502 NoSpeechService result when
 * SpeechService.VerifyClient fails, and records the activity time after the request has run.
 */
namespace QuadaZa.SpeechAPI;

using Microsoft.AspNetCore.Mvc.Filters;
using System;
using System.Threading.Tasks;

public class SpeechServiceResourceFilter : Attribute, IResourceFilter, IAsyncResourceFilter
{
    public void OnResourceExecuted(ResourceExecutedContext context)
    {
        // update last activity
        SpeechService.UpdateLastActivity();
    }

    public void OnResourceExecuting(ResourceExecutingContext context)
    {
        if (!SpeechService.VerifyClient())
        {
            // Setting Result here short-circuits the rest of the pipeline, so the action does not
            // run.
            context.Result = new ResultCodeResult(SpeechServiceReference.ResultCode.NoSpeechService);
        }
    }

    /// <summary>
    /// When a filter implements both interfaces, ASP.NET Core calls only this async method.
    /// Skipping next is what short-circuits here, and the activity time is then left unchanged.
    /// </summary>
    public async Task OnResourceExecutionAsync(ResourceExecutingContext context, ResourceExecutionDelegate next)
    {
        if (!SpeechService.VerifyClient())
        {
            context.Result = new ResultCodeResult(SpeechServiceReference.ResultCode.NoSpeechService);
        }
        else
        {
            await next();

            // update last activity
            SpeechService.UpdateLastActivity();
        }
    }
}
