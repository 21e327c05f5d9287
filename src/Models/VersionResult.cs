/*
 * Positional record whose compiler-generated properties, Deconstruct, equality and ToString fulfil
 * IVersionResult.
 */
using System.Net.Http;
using log4net;
using Prism.Ioc;
using Prism.Dialogs;

namespace VersionCheckService.Models
{
    public record VersionResult(string AppName, bool IsUpdateAvailable, bool IsMandatory, string LatestVersion, string UpdateDate, string DownloadUrl, string ReleaseNotes, string Precautions) : IVersionResult;
}
