/*
 * Sends start, stop and status commands to a server as JSON through the static TCPCommunicator,
 * and turns the server's replies into events. Each public command first sets the communicator's
 * shared static listener port, reply callback and action, and only then sends. The callback
 * therefore has to be in place before the message leaves. Replies from both callbacks end up in
 * GetResponse, which picks the event to raise from the reply's action. Errors at any step are
 * logged, not rethrown.
 */
using System;
using TestListener.TcpClient;
using Dalvonia.CommonTypes;
using Newtonsoft.Json;

namespace Dalvonia.CommClient
{
    class SyncCommHandler
    {
        // We can subscribe to this event to get data from server
        public event GetResponseDel SyncResponse;
        public event GetStatusDel SyncStatus;

        public void StartSync()
        {
            try
            {
                int freePort = 0;
                TCPCommunicator.listenerPort = freePort;
                // Start and stop use the same callback, so a reply to either one arrives through
                // OnGettingTCPMessage.
                TCPCommunicator.ResponseHandler = new TCPCommunicator.CommandsHandler(OnGettingTCPMessage);
                TCPCommunicator.AssignAction("start");
                TCPCommunicator.SendClientMessageToServer(CreateRequest("start_sync"));
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException("Couldn't send Start sync command: " + e);
            }
        }

        public void StopSync()
        {
            try
            {
                int freePort = 0;
                TCPCommunicator.listenerPort = freePort;
                TCPCommunicator.ResponseHandler = new TCPCommunicator.CommandsHandler(OnGettingTCPMessage);
                TCPCommunicator.AssignAction("stop");
                TCPCommunicator.SendClientMessageToServer(CreateRequest("stop_sync"));
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException("Couldn't send Stop sync command: " + e);
            }
        }

        public void GetStats()
        {
            try
            {
                int freePort = 0;
                TCPCommunicator.listenerPort = freePort;
                // Status replies use a separate handler field whose callback takes a
                // StatusResponse.
                TCPCommunicator.StatusResponseHandler = new TCPCommunicator.StatusCommandsHandler(OnGettingTCPStatus);
                TCPCommunicator.AssignAction("status");
                TCPCommunicator.SendClientMessageToServer(CreateRequest("status"));
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException("Couldn't send Status command: " + e);
            }
        }

        /// <summary>
        /// Creates a JSONRequest with its action set to the given name, such as "status", and
        /// serializes it with Json.NET. If serialization throws, it logs the error and returns
        /// null.
        /// </summary>
        private string CreateRequest(string action)
        {
            try
            {
                JSONRequest request = new JSONRequest();
                request.action = action;
                return JsonConvert.SerializeObject(request);
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException("Failed at creating JSON request for the action " +
                                                        action + ", Exception is: " + e);
                return null;
            }
        }

        private void GetResponse(BaseResponse response)
        {
            try
            {
                // Actions other than "status", "start_sync" and "stop_sync" are ignored and raise
                // no event.
                switch (response.action)
                {
                    case "status":
                        {
                            // If a reply marked "status" is not really a StatusResponse, this cast
                            // throws and the catch below logs it.
                            StatusResponse typedResponse = (StatusResponse)(response);
                            // With no subscribers the event is null, so this check skips raising
                            // it.
                            if (SyncStatus != null)
                            {
                                SyncStatus(typedResponse);
                            }

                            break;
                        }

                    case "start_sync":
                    case "stop_sync":
                        {
                            if (SyncResponse != null)
                            {
                                SyncResponse(response);
                            }

                            break;
                        }
                }
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException("Failed to get response from sync, Exception is: " + e);
            }
        }

        /// <summary>
        /// Both TCP callbacks only forward to GetResponse, so all dispatch happens in one place.
        /// </summary>
        private void OnGettingTCPMessage(BaseResponse response)
        {
            GetResponse(response);
        }

        private void OnGettingTCPStatus(StatusResponse response)
        {
            GetResponse(response);
        }

        /// <summary>
        /// Delegate types for the two events; SyncStatus subscribers receive the typed
        /// StatusResponse.
        /// </summary>
        public delegate void GetResponseDel(BaseResponse response);
        public delegate void GetStatusDel(StatusResponse response);
    }
}
