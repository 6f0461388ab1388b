// Stand-in for Plugin.DeviceInfo (not the real library): the console head stands in for Android; Version is the host OS version.
using System;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static ConsoleDeviceInfo Current { get; } = new ConsoleDeviceInfo();
    }

    public class ConsoleDeviceInfo
    {
        public string Platform => "Android";
        public string Version => Environment.OSVersion.Version.ToString();
    }
}
