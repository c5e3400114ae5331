/*
 * Keeps a WCF client open for reuse. The non-generic base holds the result and log types and an
 * optional log delegate. The generic wrapper builds a net.tcp endpoint and binding from its URL
 * once. VerifyClient, serialized per instance, creates or replaces the client with up to five open
 * attempts. When AutoReconnect is set, channel and instance context events arm a one-shot timer
 * that calls VerifyClient(true) and re-arms itself until a new client opens.
 */
namespace QuadaZa;

using System;
using ServiceModel = System.ServiceModel;
using Threading = System.Threading;
using ServiceModelChannels = System.ServiceModel.Channels;
using System.Runtime.CompilerServices;

public class WCFClientWrapper
{
    #region ENUMS ########################################################################################################

    /// <summary>
    /// NoAction means the current client was already open and no reset was asked; Created means a
    /// new client was opened and swapped in; Error means the configuration or every open attempt
    /// failed.
    /// </summary>
    public enum VerifyClientResult
    {
        NoAction,
        Created,
        Error
    }

    public enum LogMessageType
    {
        info,
        error
    }

    #endregion ENUMS =====================================================================================================

    #region DELEGATES ####################################################################################################

    public delegate void WriteToLogDelegate(LogMessageType msgType, string msg, params object[] args);

    /// <summary>
    /// Optional log sink taking a format string and its arguments; when it is null, nothing is
    /// logged.
    /// </summary>
    public WriteToLogDelegate WriteToLog;

    #endregion DELEGATES =================================================================================================
}

public class WCFClientWrapper<TClient, TInterface, TCallback> : WCFClientWrapper
    where TClient : class
    where TInterface : class
    where TCallback : class
{
    private const int _maxConnectionAttempts = 5;
    /// <summary>
    /// Each loop pass sleeps this long, even after a successful open, so a full failure costs at
    /// least 5 × 100 = 500 ms of sleep on top of the open attempts.
    /// </summary>
    private const int _delayBetweenConnectionAttempts_ms = 100;

    #region CONSTRUCTOR ##################################################################################################

    public WCFClientWrapper(string url)
    {
        Url = url;
    }

    #endregion CONSTRUCTOR ===============================================================================================

    #region PROPERTIES ###################################################################################################

    protected string Url { get; set; }

    protected ServiceModel.EndpointAddress Address { get; set; }

    protected ServiceModelChannels.Binding Binding { get; set; }

    /// <summary>
    /// Assigned only by a successful VerifyClient; after a failed verify the previous client stays
    /// in place.
    /// </summary>
    public TClient Client { get; protected set; }

    protected Threading.Timer ReconnectTimer { get; set; }

    /// <summary>
    /// Defaults to false, so nothing reconnects on its own unless a caller sets it.
    /// </summary>
    public bool AutoReconnect { get; set; }

    #endregion PROPERTIES ================================================================================================

    #region METHODS ######################################################################################################

    protected bool VerifyConfig(string url)
    {
        if (Binding != null && Address != null)
        {
            return true;
        }

        try
        {
            var uri = new System.Uri(url);

            // Address is set before the scheme check, so after a rejected scheme only Binding is
            // null and the next call parses the URL again.
            Address = new ServiceModel.EndpointAddress(uri);

            if (uri.Scheme == System.Uri.UriSchemeNetTcp)
            {
                Binding = new ServiceModel.NetTcpBinding()
                {
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferPoolSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue,
                    ReaderQuotas =
                    {
                        MaxDepth = 128,
                        MaxStringContentLength = int.MaxValue,
                        MaxBytesPerRead = int.MaxValue,
                        MaxNameTableCharCount = int.MaxValue
                    },
                    SendTimeout = new System.TimeSpan(0, 2, 0), // 2 minutes
                    Security =
                    {
                        Mode = ServiceModel.SecurityMode.None
                    }
                };
            }
            else
            {
                throw new Exception("Invalid URI scheme for API");
            }

            return true;
        }
        catch (Exception ex)
        {
            WriteToLog?.Invoke(LogMessageType.error, "Error when processing URL ({0}): {1}", url, ex.Message);
        }

        return false;
    }

    /// <summary>
    /// Synchronized locks this instance, so timer callbacks and request-thread calls verify the
    /// same wrapper one at a time.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public VerifyClientResult VerifyClient(bool reset)
    {
        // The timer starts disarmed and fires only when a close or fault handler, or a failed
        // reconnect, arms it while AutoReconnect is set.
        if (ReconnectTimer == null)
            ReconnectTimer = new Threading.Timer(VerifyClientWithDelay, this, Threading.Timeout.Infinite, Threading.Timeout.Infinite);

        if (Binding == null || Address == null)
        {
            if (!VerifyConfig(Url))
                return VerifyClientResult.Error;
        }

        var clientBase = Client as ServiceModel.ClientBase<TInterface>;

        // A new client is built when a reset is forced, when there is no client yet, or when the
        // current channel is in any state other than Opened, such as Faulted or Closed.
        if (reset || Client == null || clientBase.State != ServiceModel.CommunicationState.Opened)
        {
            // Only chooses the wording of the log messages, "Creating" or "Restoring".
            var init = Client == null || clientBase.State == ServiceModel.CommunicationState.Created;

            WriteToLog?.Invoke(LogMessageType.info, init ? "Creating connection {0} ..." : "Restoring connection {0} ...", typeof(TClient).Name);

            TClient newClient = null;
            // Starting from null makes the loop build a fresh client instead of reopening the
            // current one.
            clientBase = null;

            string lastExceptionMessage = null;
            int connectionAttempts = 1;

            // For example, if the first three opens throw and the fourth succeeds, the loop exits
            // after its sleep with connectionAttempts at 5.
            while ((clientBase == null || !clientBase.State.Equals(ServiceModel.CommunicationState.Opened)) && connectionAttempts <= _maxConnectionAttempts)
            {
                // Each attempt after a failed one builds a new client, as an aborted channel
                // cannot be opened again.
                if (clientBase == null)
                {
                    // A callback type of object means a plain client. Any other type gets a duplex
                    // client whose InstanceContext wraps a callback built by its parameterless
                    // constructor. TClient needs a matching public constructor, or Activator
                    // throws out of this method.
                    if (typeof(TCallback) != typeof(object))
                    {
                        var instanceContext = new ServiceModel.InstanceContext(Activator.CreateInstance(typeof(TCallback)));

                        instanceContext.Faulted += InstanceContext_Faulted;
                        instanceContext.Closed += InstanceContext_Closed;

                        newClient = (TClient)Activator.CreateInstance(typeof(TClient), instanceContext, Binding, Address);
                    }
                    else
                    {
                        newClient = (TClient)Activator.CreateInstance(typeof(TClient), Binding, Address);
                    }

                    clientBase = newClient as ServiceModel.ClientBase<TInterface>;
                }

                // A channel still in Opening is not opened a second time; the pass is still
                // counted and slept.
                if (clientBase == null || !clientBase.State.Equals(ServiceModel.CommunicationState.Opening))
                {
                    try
                    {
                        clientBase.InnerChannel.Open();
                    }
                    catch (Exception exc)
                    {
                        // Keeps the first failure, the cause that later attempts would only
                        // repeat.
                        if (lastExceptionMessage == null)
                            lastExceptionMessage = exc.Message;

                        // Aborting and clearing the reference makes the next pass build a new
                        // client.
                        clientBase?.Abort();
                        clientBase = null;
                    }
                }

                connectionAttempts++;

                System.Threading.Thread.Sleep(_delayBetweenConnectionAttempts_ms);
            }

            var res = clientBase != null && clientBase.State.Equals(ServiceModel.CommunicationState.Opened);

            if (WriteToLog != null)
            {

                if (res)
                {
                    WriteToLog(LogMessageType.info, init ? "Creating connection {0} DONE" : "Restoring connection {0} DONE", typeof(TClient).Name);
                }
                else
                {
                    // This case is reached when no attempt threw, for example when every pass only
                    // found the channel still Opening.
                    if (string.IsNullOrWhiteSpace(lastExceptionMessage)) lastExceptionMessage = "unknown error";

                    WriteToLog(LogMessageType.info, init ? "Creating connection {0} FAILED: {1}" : "Restoring connection {0} FAILED: {1}", typeof(TClient).Name, lastExceptionMessage);
                }
            }

            if (!res)
            {
                clientBase?.Abort();
                return VerifyClientResult.Error;
            }

            // Handlers are attached only after a successful open, so aborting a failed attempt
            // never triggers a reconnect.
            clientBase.InnerChannel.Faulted += InnerChannel_Faulted;
            clientBase.InnerChannel.Closed += InnerChannel_Closed;

            // The replaced client is released without its handlers, so its close starts no
            // reconnect.
            if (Client is ServiceModel.ClientBase<TInterface> oldClient)
            {
                oldClient.InnerChannel.Faulted -= InnerChannel_Faulted;
                oldClient.InnerChannel.Closed -= InnerChannel_Closed;
                oldClient.Abort();
            }

            Client = newClient;

            return VerifyClientResult.Created;
        }

        return VerifyClientResult.NoAction;
    }

    private void InstanceContext_Closed(object sender, EventArgs e)
    {
        if (AutoReconnect)
            VerifyClientWithDelay(_delayBetweenConnectionAttempts_ms);
    }

    private void InnerChannel_Closed(object sender, EventArgs e)
    {
        if (AutoReconnect)
            VerifyClientWithDelay(_delayBetweenConnectionAttempts_ms);
    }

    /// <summary>
    /// Closes only a channel that is Opened. Closing the current Client raises Closed, which arms a
    /// reconnect when AutoReconnect is set.
    /// </summary>
    public void CloseClient(ServiceModel.ClientBase<TInterface> Client)
    {
        if (Client != null && Client.State == ServiceModel.CommunicationState.Opened)
            Client.InnerChannel.Close();
    }

    /// <summary>
    /// Like the other three handlers, this arms the timer 100 ms ahead. Events that arrive before
    /// it fires only move the due time, so they lead to one reconnect.
    /// </summary>
    private void InnerChannel_Faulted(object sender, EventArgs e)
    {
        if (AutoReconnect)
            VerifyClientWithDelay(_delayBetweenConnectionAttempts_ms);
    }

    private void InstanceContext_Faulted(object sender, EventArgs e)
    {
        if (AutoReconnect)
            VerifyClientWithDelay(_delayBetweenConnectionAttempts_ms);
    }

    /// <summary>
    /// The period is Infinite, so each call schedules a single firing, and the default delay of 0
    /// fires at once. Before the first VerifyClient the timer is null and the call does nothing.
    /// </summary>
    private void VerifyClientWithDelay(int delay = 0)
    {
        ReconnectTimer?.Change(delay, Threading.Timeout.Infinite);
    }

    /// <summary>
    /// Runs on a timer thread and passes reset true, so a new client is built even when the current
    /// one is open.
    /// </summary>
    private static void VerifyClientWithDelay(object state)
    {
        // A failed attempt arms the timer again, so reconnecting goes on while the service is down.
        if (state is WCFClientWrapper<TClient, TInterface, TCallback> client && client.VerifyClient(true) == VerifyClientResult.Error && client.AutoReconnect)
            client.VerifyClientWithDelay(_delayBetweenConnectionAttempts_ms);
    }

    #endregion METHODS ===================================================================================================
}
