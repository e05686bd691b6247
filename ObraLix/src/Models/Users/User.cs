/*
 * Request and response shapes for sign-in and sign-out and for the signed-in user's profile. User
 * wraps the profile data with its access token and expiration. UserData and UserSettings can be
 * copied with Clone, so edits to the copy leave the original untouched.
 */
using ObraLix.DataServices.Authentication;
using ObraLix.ViewModels.Base;
using Newtonsoft.Json;
using System;

namespace ObraLix.Models.Users
{
    public class AuthenticationRequest
    {
        /// <summary>
        /// Lowercase names with no JsonProperty, so Json.NET writes them as the keys email and
        /// password.
        /// </summary>
        public string email { get; set; }
        public string password { get; set; }
    }

    public class LogoutRequest
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// The key contains a hyphen, device-id, unlike the underscore keys used elsewhere.
        /// </summary>
        [JsonProperty(PropertyName = "device-id")]
        public string DeviceId { get; set; }
    }

    public class LogoutResponse : BaseResultResponse
    {
        public LogoutResponse() : base() { }
    }

    public class User
    {
        [JsonProperty(PropertyName = "data")]
        public UserData UserData { get; set; }

        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }

        [JsonProperty(PropertyName = "expirationTime")]
        public int ExpirationTime { get; set; }

        /// <summary>
        /// Has no JsonProperty, so it is bound under the name PushId rather than from a snake_case
        /// key.
        /// </summary>
        public string PushId { get; set; }
    }

    public class UserData: ICloneable
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "surname")]
        public string Surname { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        [JsonProperty(PropertyName = "settings")]
        public UserSettings UserSettings { get; set; }

        public object Clone()
        {
            // Strings are shared, as they are immutable; UserSettings is cloned separately, so a
            // null UserSettings throws NullReferenceException here.
            return new UserData { Id = Id, Name = Name, Surname = Surname, Email = Email, Language = Language, UserSettings = UserSettings.Clone() as UserSettings };
        }
    }
    public class UserSettings : ExtendedBindableObject, ICloneable
    {
        [JsonProperty(PropertyName = "notifications")]
        public int ReceiveNotificationsMode { get; set; }

        [JsonProperty(PropertyName = "notifications_push")]
        public int ReceiveNotificationsByPush { get; set; }

        [JsonProperty(PropertyName = "notifications_email")]
        public int ReceiveNotificationsByEmail { get; set; }

        public object Clone()
        {
            return new UserSettings { ReceiveNotificationsMode = ReceiveNotificationsMode, ReceiveNotificationsByEmail = ReceiveNotificationsByEmail, ReceiveNotificationsByPush = ReceiveNotificationsByPush };
        }
    }
}
