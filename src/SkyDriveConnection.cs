/*
 * Lists the folders of a WebDAV share by sending one PROPFIND request with the given user name and
 * password, then turns each collection in the reply into a SkyDriveFolder holding its absolute
 * URL. A 401 reply is raised as a PassportException before any other status check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;

namespace SkyDriveSimpleLibrary
{
    public class SkyDriveConnection
    {
        /// <summary>
        /// This is read when each connection is built, so the Uri constructor throws if
        /// SKYDRIVE_URL is unset.
        /// </summary>
        private readonly Uri root = new Uri(Environment.GetEnvironmentVariable("SKYDRIVE_URL"));
        private readonly HttpClient client;

        public SkyDriveConnection(string userName, string password)
        {
            client = new HttpClient(new HttpClientHandler { Credentials = new NetworkCredential(userName, password) });
        }

        public SkyDriveFolder[] GetDavFolders()
        {
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod("PROPFIND"), root);
            // Depth infinity asks for every descendant in one reply, not just the direct children.
            request.Headers.Add("Depth", "infinity");
            HttpResponseMessage response = client.Send(request);
            // This is checked before EnsureSuccessStatusCode so that bad credentials surface as
            // PassportException rather than HttpRequestException.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new PassportException(PassportException.Reason.InvalidUserNameOrPassword);
            }
            response.EnsureSuccessStatusCode();

            XNamespace dav = "DAV:";
            List<SkyDriveFolder> folders = new List<SkyDriveFolder>();
            foreach (XElement item in XDocument.Load(response.Content.ReadAsStream()).Root.Elements(dav + "response"))
            {
                // An href may be a server-relative path; resolving it against root makes it
                // absolute so it can be compared with root below.
                Uri url = new Uri(root, item.Element(dav + "href").Value);
                // Files have an empty resourcetype; the root is the user's drive, not a folder in it.
                bool isFolder = item.Elements(dav + "propstat").Elements(dav + "prop").Elements(dav + "resourcetype").Elements(dav + "collection").Any();
                if (isFolder && url != root)
                {
                    folders.Add(new SkyDriveFolder { WebDAVUrl = url.AbsoluteUri });
                }
            }
            return folders.ToArray();
        }
    }
}
