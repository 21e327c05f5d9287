/*
 * Immutable record of the running app's name, product version and file version.
 */
namespace VersionCheckService.Models;
public record VersionInfo(string AppName, Version ProductVersion, Version FileVersion) : IVersionInfo;
