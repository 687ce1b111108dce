/*
 * Returns the full path of the folder holding an assembly's file, or null when no such folder can
 * be found.
 */
using System.Reflection;
using System.IO;
namespace Utility.Extensions
{
    public static class AssemblyExtensions
    {
        public static string GetDirectoryPathOrNull(this Assembly assembly)
        {
            string location = assembly.Location;
            // Location is empty for assemblies loaded from a byte array, so those yield null.
            if (string.IsNullOrEmpty(location))
            {
                return null;
            }
            FileInfo fileInfo = new FileInfo(location);
            DirectoryInfo directory = fileInfo.Directory;
            if (directory == null)
            {
                return null;
            }
            return directory.FullName;
        }
    }
}
