namespace VersionCheckService.Models
{
    public interface IVersionInfo
    {
        public string AppName { get; }

        public Version ProductVersion { get; }

        public Version FileVersion { get; }
    }
}
