/*
 * Returns the Android locale helper on every platform; off Android that helper reports EN_US.
 */
using UnityEngine;
using Brametor.Common.Locale.API;

namespace Brametor.Common.Locale.Impl
{
	public static class CultureLocaleHelperFactory
	{
		public static ICultureLocaleHelper Make ()
		{
			return new AndroidCultureLocaleHelper ();
		}
	}
}
