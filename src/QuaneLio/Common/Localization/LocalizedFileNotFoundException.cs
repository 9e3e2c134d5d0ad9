/*
 * Exception carrying only a message, used for a localized file that could not be found.
 */
using System;

namespace QuaneLio.Common.Localization
{
	public class LocalizedFileNotFoundException : Exception
	{
		public LocalizedFileNotFoundException (string message) : base (message)
		{
		}
	}
}
