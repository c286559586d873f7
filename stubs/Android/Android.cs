// A stand-in for the Android host: only the members that the Droid head calls. No Android runs here,
// so the device's settings are read from the environment.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public Application Application => (Application)Application.Context;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// What Android does when a launcher starts an activity: creates it and calls its OnCreate.
        /// </summary>
        public static T Create<T>(Bundle savedInstanceState = null) where T : Activity, new()
        {
            Activity activity = new T();
            activity.OnCreate(savedInstanceState);
            return (T)activity;
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public ContentResolver ContentResolver { get; } = new ContentResolver();
    }

    public class ContentResolver
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Build
    {
        public static readonly string Model = "Stand-in";
        public static readonly string Device = Environment.MachineName;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// A setting is the environment variable of its name in capitals: android_id is ANDROID_ID.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                return Environment.GetEnvironmentVariable(name.ToUpperInvariant());
            }
        }
    }
}
