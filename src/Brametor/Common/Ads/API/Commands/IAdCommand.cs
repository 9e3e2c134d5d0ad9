/*
 * Base contract for ad commands, which exposes a single Finished event.
 */
using System;

namespace Brametor.Common.Ads.API.Commands
{
    public interface IAdCommand
    {
        event EventHandler Finished;
    }
}
