/*
 * Opens a mailto: URL with an escaped subject and body through Unity's URL opener. A null subject
 * or body becomes an empty string, while a null address throws.
 */
using System;
using Brametor.Common.App;

namespace QuaneLio.Common.Email
{
	public static class EmailHelper
	{
		public static void SendEmail (string email, string subject = null, string body = null)
		{ 
			if (email == null) {
				throw new ArgumentNullException ("email");
			}

			string sbj = subject != null ? subject : string.Empty;
			string bdy = body != null ? body : string.Empty;

			UnityEngine.Application.OpenURL ("mailto:" + email +
			"?subject=" + MyEscapeURL (sbj) +
			"&body=" + MyEscapeURL (bdy));
		}

		public static void SendEmail (ContactInfo contactInfo)
		{
			SendEmail (contactInfo.EmailAddress, contactInfo.EmailSubject, contactInfo.EmailBody);
		}

		private static string MyEscapeURL (string url)
		{
			// EscapeURL encodes spaces as +, but a mailto query reads + literally, so each + is
			// changed to %20.
			return UnityEngine.WWW.EscapeURL (url).Replace ("+", "%20");
		}
	}
}
