/*
 * Talks to a game server over HTTP through Unity WWW requests, each run as a coroutine on the
 * owner MonoBehaviour. Open starts a connect loop that retries with a growing shared delay until
 * the server answers, then sets Status to Connected. Each public request method then checks
 * Status, serializes its payload with BinaryExtension into a "data" form field and posts it to an
 * endpoint under the base address. Each response callback first reads an Int64 session id that
 * replaces _sessionId and goes out on later request URLs, then reads the typed result. Calls made
 * while not Connected get a Disconnected result at once, with no network call.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using DataModel.DataSpace;
using DataModel.Purchases;
using DataModel.Validations;
using UnityEngine;

#pragma warning disable 0219

namespace Http
{
    public sealed class HttpClient : IHttpClient
    {
        private readonly TimeSpan _timeOut = new TimeSpan(0, 0, 0, 30);
        /// <summary>
        /// Upper bound in seconds for _delay; IncreaseDelay clamps to it.
        /// </summary>
        private const float DelayMax = 30f;
        private readonly MonoBehaviour _owner;
        private ClientStatus _status;
        private string _baseAddress;
        private string _uniqueId;
        /// <summary>
        /// Static, so one counter serves every HttpClient instance; Send increments it atomically
        /// and appends it as the i query parameter, so no two requests share a URL.
        /// </summary>
        private static long _index;

        private bool _active;
        /// <summary>
        /// Replaced from the first eight bytes of each successfully read response and echoed in the
        /// sessionId query parameter of later requests.
        /// </summary>
        private long _sessionId;
        /// <summary>
        /// Seconds Send waits before issuing a request. All requests share it, so one failed
        /// connect or purchase validation slows every later request until a success path resets it
        /// to 0.
        /// </summary>
        private float _delay;

        /// <summary>
        /// Every coroutine this client starts runs on the owner, so pending requests and their
        /// callbacks depend on it staying active.
        /// </summary>
        public HttpClient(MonoBehaviour owner)
        {
            _owner = owner;
        }

        public event Action<ClientStatus> StatusChangedEvent;

        public ClientStatus Status
        {
            get { return _status; }
            // Raises StatusChangedEvent only on an actual change, so assigning the current status
            // is silent. The handler is copied to a local before the null check so an unsubscribe
            // in between cannot make it null.
            private set
            {
                if (value != _status)
                {
                    _status = value;
                    var statuschangedevent = StatusChangedEvent;
                    if (statuschangedevent != null)
                        statuschangedevent(value);
                }
            }
        }

        public void Open(string address, string uniqueId)
        {
            // Only a Disconnected client may open; calling Open while Connecting, Connected or
            // Disconnecting throws.
            if (Status != ClientStatus.Disconnected)
                throw new InvalidOperationException("Connection status:" + Status);

            Debug.Log("ConnectionSettings url:" + address);
            _baseAddress = address;
            _uniqueId = uniqueId;
            // Status must be Connecting before TryConnect runs, since it throws on any other state
            // except Disconnecting.
            Status = ClientStatus.Connecting;
            TryConnect();
        }

        /// <summary>
        /// A Connected client moves straight to Disconnected. Otherwise it only marks the client
        /// Disconnecting. A pending connect retry sees this in TryConnect and finishes the move to
        /// Disconnected.
        /// </summary>
        public void Close()
        {
            if (Status == ClientStatus.Disconnected || Status == ClientStatus.Disconnecting)
                return;
            Status = Status == ClientStatus.Connected ? ClientStatus.Disconnected : ClientStatus.Disconnecting;
        }

        public void RefreshStandartRaceTop(Callback<TopResult[]> callback)
        {
            if (Status == ClientStatus.Connected)
            {
                var form = new WWWForm();
                // The payload is a single boolean true.
                var data = BinaryExtension.Save(writer =>
                {
                    writer.Write(true);
                });
                form.AddBinaryData("data", data);
                // The URL carries the session id current at call time; a reply that arrives later
                // replaces it for the calls after it.
                string url = string.Format("{0}leaders?&uniqueId={1}&sessionId={2}", _baseAddress, _uniqueId, _sessionId);
                // OnStandartRaceTop parses the reply and invokes the callback after its try/catch,
                // on success or failure.
                IEnumerator coroutine = Send(url, form, www => OnStandartRaceTop(www, callback), true);
                _owner.StartCoroutine(coroutine);
            }
            else
                callback(new Result<TopResult[]>
                {
                    Error = PurchaseResult.Disconnected.ToString()
                });
        }

        public void ResetDataModel(Callback<ProfileValidationResult> callback)
        {
            if (Status == ClientStatus.Connected)
            {
                var form = new WWWForm();
                var data = BinaryExtension.Save(writer =>
                {
                    writer.Write(true);
                });
                form.AddBinaryData("data", data);
                string url = string.Format("{0}reset?&uniqueId={1}&sessionId={2}", _baseAddress, _uniqueId, _sessionId);
                // Shares ProfileValidationCallback with the profile SendValidation, so both expect
                // the same reply layout.
                IEnumerator coroutine = Send(url, form, www => ProfileValidationCallback(www, callback), true);
                _owner.StartCoroutine(coroutine);
            }
            else
                callback(new Result<ProfileValidationResult>
                {
                    Error = PurchaseResult.Disconnected.ToString()
                });
        }

        private void OnStandartRaceTop(WWW www, Callback<TopResult[]> callback)
        {
            var result = new Result<TopResult[]>();
            try
            {
                // A null www, which Send passes when building the request threw, throws here and
                // is reported through the catch as an Error string.
                if (string.IsNullOrEmpty(www.error))
                {
                    var bytes = www.bytes;
                    using (var ms = new MemoryStream(bytes))
                    using (var br = new BinaryReader(ms))
                    {
                        // The session id comes first, then the result record wrapping a TopResult
                        // array.
                        _sessionId = br.ReadInt64();
                        result = br.ReadResult(binaryReader => binaryReader.ReadArray<TopResult>(TopResult.Load));
                    }
                }
                else
                {
                    result.Error = www.error;
                }
            }
            catch (Exception e)
            {
                // Parse failures become an Error string that carries the exception text; the
                // callback still runs below.
                result.Error = "OnStandartRaceTop exception:" + e;
                Debug.Log(result.Error);
            }
            callback(result);
        }

        public void SendValidation(ProfileValidation validation, Callback<ProfileValidationResult> callback)
        {
            if (Status == ClientStatus.Connected)
            {
                var form = new WWWForm();
                var data = BinaryExtension.Save(validation.Save);
                form.AddBinaryData("data", data);
                string url = string.Format("{0}profile?&uniqueId={1}&sessionId={2}", _baseAddress, _uniqueId, _sessionId);
                IEnumerator coroutine = Send(url, form, www => ProfileValidationCallback(www, callback), true);
                _owner.StartCoroutine(coroutine);
            }
            else
                callback(new Result<ProfileValidationResult>
                {
                    Error = PurchaseResult.Disconnected.ToString()
                });
        }

        /// <summary>
        /// Unlike the other public methods, the Status check happens inside SendPurchaseValidation,
        /// which is also re-entered on each retry.
        /// </summary>
        public void SendValidation(MultiPurchase multiPurchase, Callback<ProfileValidationResult> callback)
        {
            var form = new WWWForm();
            var data = BinaryExtension.Save(multiPurchase.Save);
            form.AddBinaryData("data", data);
            SendPurchaseValidation(form, callback);
        }

        private void ProfileValidationCallback(WWW www, Callback<ProfileValidationResult> callback)
        {
            var result = new Result<ProfileValidationResult>();
            try
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    // A successful reply clears the shared backoff; OnStandartRaceTop,
                    // GarageInfoCallback and ApprovePurchaseCallback leave it unchanged.
                    _delay = 0;
                    var bytes = www.bytes;
                    using (var ms = new MemoryStream(bytes))
                    using (var br = new BinaryReader(ms))
                    {
                        _sessionId = br.ReadInt64();
                        result = br.ReadResult<ProfileValidationResult>(ProfileValidationResult.Load);
                    }
                }
                else
                {
                    result.Error = www.error;
                }
            }
            catch (Exception e)
            {
                result.Error = "SendSessionData exception:" + e;
                Debug.Log(result.Error);
            }
            callback(result);
        }

        private void SendPurchaseValidation(WWWForm form, Callback<ProfileValidationResult> callback)
        {
            if (Status == ClientStatus.Connected)
            {
                string url = string.Format("{0}validate?&uniqueId={1}&sessionId={2}", _baseAddress, _uniqueId, _sessionId);
                // The same form object is captured so a failed attempt can be resent unchanged.
                IEnumerator coroutine = Send(url, form, www => PurchaseValidationCallback(www, form, callback), true);
                _owner.StartCoroutine(coroutine);
            }
            else
                callback(new Result<ProfileValidationResult>
                {
                    Error = PurchaseResult.Disconnected.ToString()
                });
        }

        /// <summary>
        /// Reports only successes: a null request, an error string or a parse exception increases
        /// the delay and resends the same form. The loop stops when a reply parses, or when Status
        /// is no longer Connected, in which case SendPurchaseValidation reports Disconnected.
        /// </summary>
        private void PurchaseValidationCallback(WWW www, WWWForm form, Callback<ProfileValidationResult> callback)
        {
            try
            {
                if (www != null && string.IsNullOrEmpty(www.error))
                {
                    _delay = 0;
                    var bytes = www.bytes;
                    using (var ms = new MemoryStream(bytes))
                    using (var br = new BinaryReader(ms))
                    {
                        _sessionId = br.ReadInt64();
                        var res = br.ReadResult<ProfileValidationResult>(ProfileValidationResult.Load);
                        callback(res);
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log("SendSessionData exception:" + e);
            }
            // On the first failure _delay becomes 0.2, so the resend waits 0.2 s in Send before
            // posting.
            IncreaseDelay();
            SendPurchaseValidation(form, callback);
        }

        public void SendPersonalisationInfo(PersonalisationInfo personalisationInfo, Action<OperationResult> callback)
        {
            // A null payload is rejected before the status check, so it yields NotValid even when
            // disconnected.
            if (personalisationInfo == null)
            {
                callback(OperationResult.NotValid);
                return;
            }

            if (Status == ClientStatus.Connected)
            {
                var form = new WWWForm();
                var data = BinaryExtension.Save(personalisationInfo.Save);
                form.AddBinaryData("data", data);
                string url = string.Format("{0}personalisation?&uniqueId={1}&sessionId={2}", _baseAddress, _uniqueId, _sessionId);
                IEnumerator coroutine = Send(url, form, www => PersonalisationSendCallback(www, callback), true);
                _owner.StartCoroutine(coroutine);
            }
            else
                callback(OperationResult.Disconnected);
        }

        private void PersonalisationSendCallback(WWW www, Action<OperationResult> callback)
        {
            // Stays UnknownError for a null request, an error reply or a parse failure.
            var operationResult = OperationResult.UnknownError;
            try
            {
                if (www != null && string.IsNullOrEmpty(www.error))
                {
                    _delay = 0;
                    var bytes = www.bytes;
                    using (var ms = new MemoryStream(bytes))
                    using (var br = new BinaryReader(ms))
                    {
                        _sessionId = br.ReadInt64();
                        // The server's status is a single byte cast straight to OperationResult.
                        operationResult = (OperationResult)br.ReadByte();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("PersonalisationSendCallback exception:" + e);
            }
            callback(operationResult);
        }

        public void GetFriendGarageInfo(string facebookFriendId, Callback<FriendGarageInfo> callback)
        {
            if (Status == ClientStatus.Connected)
            {
                var form = new WWWForm();
                var data = BinaryExtension.Save(writer =>
                {
                    // BinaryWriter writes the id as a length-prefixed string.
                    writer.Write(facebookFriendId);
                });
                form.AddBinaryData("data", data);
                string url = string.Format("{0}friendgarage?&uniqueId={1}&sessionId={2}", _baseAddress, _uniqueId, _sessionId);
                IEnumerator coroutine = Send(url, form, www => GarageInfoCallback(www, callback), true);
                _owner.StartCoroutine(coroutine);
            }
            else
                callback(new Result<FriendGarageInfo>
                {
                    Error = OperationResult.Disconnected.ToString()
                });
        }

        private void GarageInfoCallback(WWW www, Callback<FriendGarageInfo> callback)
        {
            try
            {
                if (www != null && string.IsNullOrEmpty(www.error))
                {
                    var bytes = www.bytes;
                    using (var ms = new MemoryStream(bytes))
                    using (var br = new BinaryReader(ms))
                    {
                        _sessionId = br.ReadInt64();
                        var res = br.ReadResult<FriendGarageInfo>(FriendGarageInfo.Load);
                        callback(res);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("GarageInfoCallback exception:" + e);
            }
            // Failure paths fall through to here and report UnknownError rather than the
            // underlying error text.
            callback(new Result<FriendGarageInfo>
            {
                Error = OperationResult.UnknownError.ToString()
            });
        }

        public void ApprovePurchase(string id, string receipt, BillingPlatform platform, Action<OperationResult> callback)
        {
            if (Status == ClientStatus.Connected)
            {
                var form = new WWWForm();
                // The field order sets the payload layout: id, receipt, then the platform enum
                // narrowed to one byte.
                Action<BinaryWriter> action = writer =>
                {
                    writer.Write(id);
                    writer.Write(receipt);
                    writer.Write((byte)platform);
                };
                var data = BinaryExtension.Save(action);
                form.AddBinaryData("data", data);
                string url = string.Format("{0}billing?&uniqueId={1}&sessionId={2}", _baseAddress, _uniqueId, _sessionId);
                IEnumerator coroutine = Send(url, form, www => ApprovePurchaseCallback(www, callback), true);
                _owner.StartCoroutine(coroutine);
            }
            else
                callback(OperationResult.Disconnected);
        }

        private void ApprovePurchaseCallback(WWW www, Action<OperationResult> callback)
        {
            try
            {
                if (www != null && string.IsNullOrEmpty(www.error))
                {
                    var bytes = www.bytes;
                    using (var ms = new MemoryStream(bytes))
                    using (var br = new BinaryReader(ms))
                    {
                        _sessionId = br.ReadInt64();
                        var res = (OperationResult)br.ReadByte();
                        callback(res);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("PurchaseCallback exception:" + e);
            }
            // Failure yields UnknownError; the delay is not increased and nothing is retried.
            callback(OperationResult.UnknownError);
        }

        private void TryConnect()
        {
            // Reached from Open and after each failed connect. A Close during the wait leaves
            // Disconnecting, which this turns into Disconnected, ending the loop.
            if (Status != ClientStatus.Connecting)
            {
                if (Status == ClientStatus.Disconnecting)
                {
                    Status = ClientStatus.Disconnected;
                    return;
                }
                throw new InvalidOperationException("Internal error");
            }

            var url = _baseAddress + "connect?uniqueId=" + _uniqueId;
            // With no form WWW issues a GET, and the URL carries only uniqueId, with no sessionId
            // or &i counter.
            var coroutine = Send(url, null, OnConnectResponce, true);
            _owner.StartCoroutine(coroutine);
        }

        private void OnConnectResponce(WWW www)
        {
            try
            {
                if (www != null && string.IsNullOrEmpty(www.error))
                {
                    _delay = 0;
                    var bytes = www.bytes;
                    using (var ms = new MemoryStream(bytes))
                    using (var br = new BinaryReader(ms))
                    {
                        _sessionId = br.ReadInt64();
                    }
                    // If Close ran while the request was in flight, even a success ends in
                    // Disconnected rather than Connected.
                    Status = Status == ClientStatus.Disconnecting ? ClientStatus.Disconnected : ClientStatus.Connected;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log("OnConnectResponce exception:" + e);
            }
            // Retries without limit, each attempt waiting the grown delay in Send.
            IncreaseDelay();
            TryConnect();
        }

        private IEnumerator Send(string url, WWWForm form, Action<WWW> callback, bool uniqueUrl)
        {
            // The delay is read once at the start, so later changes do not shorten or lengthen a
            // request already waiting.
            if (_delay > 0)
            {
                yield return new WaitForSeconds(_delay);
            }

            WWW www = null;
            var started = DateTime.UtcNow;
            if (uniqueUrl)
                url = url + "&i=" + Interlocked.Increment(ref _index);
            try
            {
                // EscapeUriString escapes characters such as spaces in uniqueId but leaves query
                // separators like ?, & and = intact.
                var uri = Uri.EscapeUriString(url);
                www = form != null ? new WWW(uri, form) : new WWW(uri);
            }
            catch (Exception e)
            {
                Debug.LogError("HTTP Send error WWW is null?" + (www == null));
                Debug.LogError(e);
            }

            // Polls once per frame. If building the request threw, www is null, the loop is
            // skipped and the callback receives null.
            while (www != null && !www.isDone)
            {
                yield return null;
                CheckTimeout(ref started);
            }
            callback(www);
        }

        private void CheckTimeout(ref DateTime started)
        {
            var now = DateTime.UtcNow;
            var interval = now - started;
            if (interval > _timeOut)
            {
                started = now;
            }
        }

        /// <summary>
        /// Below 0.1 s the delay jumps to 0.2 s; otherwise it grows by 120% of itself (a factor of
        /// 2.2), as in 0.2 → 0.44 → 0.968 → 2.13, and it is clamped at DelayMax.
        /// </summary>
        private void IncreaseDelay()
        {
            if (_delay < 0.1f)
            {
                _delay = 0.2f;
            }
            else
            {
                _delay += _delay * 1.2f;
                if (_delay > DelayMax)
                {
                    _delay = DelayMax;
                }
            }
        }
    }
}
