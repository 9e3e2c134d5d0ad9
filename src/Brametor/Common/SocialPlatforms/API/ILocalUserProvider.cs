/*
 * The current local user, with an event raised when it changes.
 */
using System;

namespace Brametor.Common.SocialPlatforms.API
{
    public interface ILocalUserProvider
    {
        ILocalUser LocalUser { get; }

        event EventHandler LocalUserUpdated;
    }
}
