/*
 * A session that exposes only its start time.
 */
using System;

namespace Brametor.Common.Lifecycle.API
{
    public interface IAppSession
    {
        DateTime StartTime { get; }
    }
}
