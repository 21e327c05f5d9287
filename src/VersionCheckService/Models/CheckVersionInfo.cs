/*
 * Shape of the version JSON downloaded by the update check; each property reads the key named in
 * its attribute, and keys absent from the JSON keep the empty-string or false defaults.
 */
namespace VersionCheckService.Models;
using System.Text.Json.Serialization;

public record CheckVersionInfo(
    [property: JsonPropertyName("AppName")] string AppName = "",
    [property: JsonPropertyName("latestVersion")] string LatestVersion = "",
    [property: JsonPropertyName("updateDate")] string UpdateDate = "",
    [property: JsonPropertyName("minimumRequiredVersion")] string MinimumRequiredVersion = "",
    [property: JsonPropertyName("downloadUrl")] string DownloadUrl = "",
    [property: JsonPropertyName("releaseNotes")] string ReleaseNotes = "",
    [property: JsonPropertyName("isMandatory")] bool IsMandatory = false,
    [property: JsonPropertyName("precautions")] string Precautions = "");
