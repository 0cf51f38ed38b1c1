/*
 * Command-line tool that takes a user name and password, opens a SkyDrive connection with them,
 * and prints the WebDAV URL of each folder the connection returns, one per line. Failures are
 * caught and reported as one "Error:" line instead of ending the process with an exception.
 */
using System;
using SkyDriveSimpleLibrary;

namespace SkyDriveSimpleDumpUrls
{
    class Program
    {
        static void Main(string[] args)
        {
            // Exactly two arguments are required; with any other count the usage text is printed
            // and the program returns without connecting.
            if (args.Length != 2)
            {
                Console.Out.WriteLine("Please run command with your Windows Live ID user name and password!");
                Console.Out.WriteLine("Syntax:");
                Console.Out.WriteLine("   dumpurls.exe <username> <password>");
                Console.Out.WriteLine();
                Console.Out.WriteLine("This simple utility is provided by Jane Doe at http://www.author.example");
                Console.Out.WriteLine("Source code can be found at http://source.example");
                
                return;
            }

            try
            {
                /* Create a SkyDrive Connection with the user and password */
                SkyDriveConnection connection = new SkyDriveConnection(args[0], args[1]);

                // Get all SkyDriveFolder objects in my folder collection
                // including all sub folders
                SkyDriveFolder[] allFolders = connection.GetDavFolders();

                foreach (SkyDriveFolder folder in allFolders)
                {
                    Console.Out.WriteLine(folder.WebDAVUrl);
                }
            }
            catch (PassportException pe)
            {
                // Only the invalid-credentials reason gets its own message; other Passport
                // failures show the exception's message.
                if (pe.Why == PassportException.Reason.InvalidUserNameOrPassword)
                {
                    Console.Out.WriteLine("Error: Wrong user name or password!");
                }
                else
                {
                    Console.Out.WriteLine("Error: " + pe.Message);
                }
            }
            catch (Exception e)
            {
                // Any other failure while connecting or listing lands here, so URLs already
                // printed remain but no more follow.
                Console.Out.WriteLine("Error: " + e.Message);
            }
        }
    }
}
