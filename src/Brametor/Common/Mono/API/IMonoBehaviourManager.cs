/*
 * A single Updated event for subscribers.
 */
using System;

namespace Brametor.Common.Mono.API
{
    public interface IMonoBehaviourManager
    {
        event EventHandler Updated;
    }
}
