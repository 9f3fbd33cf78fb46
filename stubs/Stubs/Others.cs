// Stands in for Acr.UserDialogs (the loading dialog, printed), OneSignalSDK.Xamarin (push, which does nothing here),
// WordPressPCL's models (the members read, mapped to WordPress REST JSON) and Android.Runtime.ResourceIdManager.
using System;
using Newtonsoft.Json;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void ShowLoading(string title);
        void HideLoading();
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        public void ShowLoading(string title) => Console.WriteLine("LOADING " + title);
        public void HideLoading() => Console.WriteLine("LOADING hidden");
    }
}

namespace OneSignalSDK.Xamarin
{
    public class OneSignal
    {
        public static OneSignal Default { get; } = new OneSignal();

        /// <summary>
        /// Initialize and the push prompt do nothing in this stub, whereas OneSignal's SDK
        /// registers the app with its service and asks the user for permission.
        /// </summary>
        public void Initialize(string appId) { }
        public void PromptForPushNotificationsWithUserResponse() { }
    }
}

namespace WordPressPCL.Models
{
    public class Title
    {
        public string Rendered { get; set; }
    }

    public class Content
    {
        public string Rendered { get; set; }
    }

    public class Post
    {
        public int Id { get; set; }
        public Title Title { get; set; }
        public Content Content { get; set; }
        [JsonProperty("featured_media")]
        public int? FeaturedMedia { get; set; }
    }

    public class MediaItem
    {
        [JsonProperty("source_url")]
        public string SourceUrl { get; set; }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
