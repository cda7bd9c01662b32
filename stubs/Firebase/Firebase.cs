// Stand-in for the Firebase SDK (Firebase, Firebase.Messaging, Firebase.RemoteConfig). The
// remote-config server is a JSON file named by SNAKE_LADDER_REMOTE_CONFIG; no file is a failed
// fetch. Messages come from the host (the player's `push` command).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        /// <summary>
        /// This stub always reports Available, whereas the real check can report missing
        /// dependencies.
        /// </summary>
        public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }
        public static Task FixDependenciesAsync() { return Task.CompletedTask; }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseNotification { public string Title { get; set; } public string Body { get; set; } }

    public class FirebaseMessage
    {
        public FirebaseNotification Notification { get; set; }
        public string From { get; set; } = "";
        public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
        public FirebaseMessage Message { get; }
    }

    public class TokenReceivedEventArgs : EventArgs { public string Token { get; set; } }

    public static class FirebaseMessaging
    {
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;

        /// <summary>The host delivers a push message, as the messaging service would.</summary>
        public static void Deliver(FirebaseMessage message) { MessageReceived?.Invoke(null, new MessageReceivedEventArgs(message)); }

        internal static void Reset() { MessageReceived = null; TokenReceived = null; }
    }
}

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }
    public enum FetchFailureReason { Invalid, Throttled, Error }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public struct ConfigValue
    {
        readonly object value;
        internal ConfigValue(object value) { this.value = value; }
        public double DoubleValue { get { return Convert.ToDouble(value, CultureInfo.InvariantCulture); } }
        public string StringValue { get { return Convert.ToString(value, CultureInfo.InvariantCulture) ?? ""; } }
    }

    public static class FirebaseRemoteConfig
    {
        static IDictionary<string, object> defaults = new Dictionary<string, object>();
        static Dictionary<string, object> fetched, active = new Dictionary<string, object>();
        public static ConfigInfo Info { get; private set; } = new ConfigInfo();

        internal static void Reset() { defaults = new Dictionary<string, object>(); fetched = null; active = new Dictionary<string, object>(); Info = new ConfigInfo(); }

        public static void SetDefaults(IDictionary<string, object> values) { defaults = values; }

        public static ConfigValue GetValue(string key)
        {
            if (active.TryGetValue(key, out object v) || defaults.TryGetValue(key, out v)) return new ConfigValue(v);
            return new ConfigValue(null);
        }

        /// <summary>
        /// cacheExpiration is ignored here, unlike the real SDK, which honours the cache expiration
        /// and can throttle fetches.
        /// </summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            string path = Environment.GetEnvironmentVariable("SNAKE_LADDER_REMOTE_CONFIG");
            try
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path)) throw new IOException("remote config unreachable");
                fetched = new Dictionary<string, object>();
                foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                    fetched[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetDouble() : p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Success };
                return Task.CompletedTask;
            }
            catch (Exception e) when (e is IOException || e is JsonException)
            {
                Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Failure, LastFetchFailureReason = FetchFailureReason.Error };
                return Task.FromException(e);
            }
        }

        public static bool ActivateFetched()
        {
            if (fetched == null) return false;
            active = fetched;
            fetched = null;
            return true;
        }
    }
}
