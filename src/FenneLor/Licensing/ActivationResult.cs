/*
 * Holds the reply of a licence activation request, with Newtonsoft.Json attributes mapping each
 * JSON key, including the snake_case ones, onto a property.
 */
using Newtonsoft.Json;

namespace FenneLor.Licensing
{
    public class ActivationResult
    {
        [JsonProperty("success")] public bool Success { get; set; }
        [JsonProperty("status")] public string Status { get; set; }
        [JsonProperty("message")] public string Message { get; set; }
        [JsonProperty("expiryDate")] public string ExpiryDate { get; set; }
        [JsonProperty("fullName")] public string FullName { get; set; }
        [JsonProperty("force_update")] public bool ForceUpdate { get; set; }
        [JsonProperty("force_update_message")] public string ForceUpdateMessage { get; set; }
        [JsonProperty("force_update_url")] public string ForceUpdateUrl { get; set; }
        [JsonProperty("force_update_min_version")] public string ForceUpdateMinVersion { get; set; }
        /// <summary>
        /// Stays 0 when the reply has no offline_grace_days key, because the initializer runs
        /// before deserialization fills the properties.
        /// </summary>
        [JsonProperty("offline_grace_days")] public int OfflineGraceDays { get; set; } = 0;
        /// <summary>
        /// Excluded from JSON reading and writing, so it is only ever set in code.
        /// </summary>
        [JsonIgnore] public bool LikelyIpBlock { get; set; }
    }
}
