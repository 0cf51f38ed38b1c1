/*
 * Signals a sign-in failure, carrying the cause as an enum value whose name also becomes the
 * exception message.
 */
using System;

namespace SkyDriveSimpleLibrary
{
    public class PassportException : Exception
    {
        public enum Reason
        {
            InvalidUserNameOrPassword
        }

        public Reason Why { get; }

        public PassportException(Reason why) : base(why.ToString())
        {
            Why = why;
        }
    }
}
