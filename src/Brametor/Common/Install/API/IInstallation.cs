/*
 * The install date in UTC and whether this is a new install.
 */
using System;

namespace Brametor.Common.Install.API
{
    public interface IInstallation
    {
        DateTime UTCInstallDate { get; }
        bool IsNewInstall { get; }
    }
}
