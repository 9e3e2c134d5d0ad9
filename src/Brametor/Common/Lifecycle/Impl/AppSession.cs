/*
 * Holds the UTC time at which the current app session began; the lifecycle manager sets it on
 * start and on each resume.
 */
using Brametor.Common.Lifecycle.API;
using System;

namespace Brametor.Common.Lifecycle.Impl
{
	public class AppSession : IAppSession
	{
		public AppSession ()
		{
		}
		
		public DateTime StartTime {
			get;
			set;
		}
		
		public override string ToString ()
		{
			return string.Format ("[AppSession: StartTime={0}]", StartTime);
		}
	}
}
