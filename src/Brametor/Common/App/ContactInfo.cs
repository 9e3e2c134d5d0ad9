/*
 * Immutable holder for a contact email's address, subject and body. Address and subject must be
 * non-null, while the body is not checked and may be null.
 */
using System;

namespace Brametor.Common.App
{
    public class ContactInfo
    {
        public readonly string EmailAddress;
        public readonly string EmailSubject;
        public readonly string EmailBody;

        public ContactInfo(string emailAddress, string emailSubject, string emailBody)
        {
            if (emailAddress == null) throw new ArgumentNullException("emailAddress");
            if (emailSubject == null) throw new ArgumentNullException("emailSubject");

            EmailAddress = emailAddress;
            EmailSubject = emailSubject;
            EmailBody = emailBody;
        }
    }
}
