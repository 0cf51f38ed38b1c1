/*
 * Holds one folder's absolute WebDAV address, as filled in by SkyDriveConnection.
 */
namespace SkyDriveSimpleLibrary
{
    public class SkyDriveFolder
    {
        public string WebDAVUrl { get; set; }
    }
}
