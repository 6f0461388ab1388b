/*
 * Handles a tap on a push notification by logging the notification's data. Reading the default
 * action builds a command that passes its parameter as a key/value dictionary, and each key and
 * value is written to the console.
 */
using Plugin.FirebasePushNotification.Abstractions;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace alroNex.Services
{
    //Creationg this class for notificatio action
    public class AlronexPushNotificationAction : IPushNotificationActionService
    {
        ICommand IPushNotificationActionService.DefaultAction
        {
            get
            {
                // Each read of the property creates a new Command, and its can-execute check
                // always returns true.
                return new Command((obj) =>
                {
                    // A parameter that is not a dictionary becomes null through "as", so the null
                    // check below skips all logging.
                    this.ExecuteDefaultNotificationAction(obj as IDictionary<string, object>);
                }, (arg) => true);
            }
        }

        /// <summary>
        /// Here Custom Notification Handling for Click From Phone
        /// </summary>
        /// <param name="data"> Notification data </param>
        void ExecuteDefaultNotificationAction(IDictionary<string, object> data)
        {
            if (data != null)
            {
                foreach (KeyValuePair<string, object> item in data)
                {
                    string key = item.Key;
                    Console.WriteLine("key {0}", key);
                    string value = item.Value.ToString();
                    Console.WriteLine("value {0}", value);
                }
            }
        }
    }

}
