/*
 * Exception naming the localization key that was not found. Constructing it with a null or empty
 * key throws ArgumentNullException instead.
 */
using System;

namespace QuaneLio.Common.Localization
{
	public class LocalizedKeyNotFoundException : Exception
	{
		public readonly string Key;
		
		public LocalizedKeyNotFoundException (string key, string message) : base (message)
		{
			if (string.IsNullOrEmpty (key)) {
				throw new ArgumentNullException ("key");
			}
			
			Key = key;		
		}
	}
}
