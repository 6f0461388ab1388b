// Stand-in for Plugin.FirebasePushNotification (not the real library): a token made once per install and kept with the
// subscribed topics in push.json in the app data folder (ALRONEX_DATA_DIR, else <LocalApplicationData>/alroNex); the head
// hands over the action service with FirebasePushNotificationManager.Initialize, and OpenNotification runs its DefaultAction.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using Newtonsoft.Json;
using Plugin.FirebasePushNotification.Abstractions;

namespace Plugin.FirebasePushNotification.Abstractions
{
    public interface IPushNotificationActionService
    {
        ICommand DefaultAction { get; }
    }
}

namespace Plugin.FirebasePushNotification
{
    public static class FirebasePushNotificationManager
    {
        public static void Initialize(IPushNotificationActionService actionService)
        {
            CrossFirebasePushNotification.Current.ActionService = actionService;
        }
    }

    public static class CrossFirebasePushNotification
    {
        public static PushNotificationClient Current { get; } = new PushNotificationClient();
    }

    public class PushNotificationClient
    {
        readonly object gate = new object();

        class State
        {
            public string Token { get; set; }
            public List<string> Topics { get; set; } = new List<string>();
        }

        public IPushNotificationActionService ActionService { get; internal set; }

        public string Token => Use(s => s.Token);

        public string[] SubscribedTopics => Use(s => s.Topics.ToArray());

        public void Subscribe(string topic)
        {
            Use(s => { if (!s.Topics.Contains(topic)) s.Topics.Add(topic); return true; });
        }

        public void Unsubscribe(string topic)
        {
            Use(s => s.Topics.Remove(topic));
        }

        // What the head calls when the user opens a notification carrying this data.
        public void OpenNotification(IDictionary<string, object> data)
        {
            var action = ActionService?.DefaultAction;
            if (action != null && action.CanExecute(data))
            {
                action.Execute(data);
            }
        }

        // Reads push.json (making the token on first use), runs the step and writes the file back.
        T Use<T>(Func<State, T> step)
        {
            lock (gate)
            {
                string dir = Environment.GetEnvironmentVariable("ALRONEX_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "alroNex");
                }
                Directory.CreateDirectory(dir);
                string path = Path.Combine(dir, "push.json");
                var state = File.Exists(path) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(path)) ?? new State() : new State();
                if (string.IsNullOrEmpty(state.Token))
                {
                    state.Token = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
                }
                T result = step(state);
                File.WriteAllText(path, JsonConvert.SerializeObject(state, Formatting.Indented));
                return result;
            }
        }
    }
}
