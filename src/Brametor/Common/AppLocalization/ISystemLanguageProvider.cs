/*
 * Exposes the device language as a Unity SystemLanguage.
 */
using UnityEngine;

namespace Brametor.Common.AppLocalization
{
    public interface ISystemLanguageProvider
	{
		SystemLanguage CurrentSystemLanguage { get; }
	}
}
