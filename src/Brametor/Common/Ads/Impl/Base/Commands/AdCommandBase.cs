/*
 * Base for ad commands. NotifyStart subscribes to display listener events when a subclass requires
 * them, and OnFinished unsubscribes before raising Finished.
 */
using System;
using Brametor.Common.Ads.API.Commands;

namespace Brametor.Common.Ads.Impl.Base.Commands {
	public abstract class AdCommandBase : IAdCommand {

		protected abstract bool RequiresAdDisplayListenerEvents { get; }
		protected abstract void RegisterForAdDisplayListenerEvents();
		protected abstract void UnregisterForAdDisplayListenerEvents();

		protected AdCommandBase() {
		}
		
		public event EventHandler Finished;
		protected void OnFinished(System.EventArgs e) {
			// Unsubscribing first means Finished handlers, which may start the next command, see
			// this one already detached.
			if(RequiresAdDisplayListenerEvents) {
				UnregisterForAdDisplayListenerEvents();
			}
			EventHandler handler = this.Finished;
			if(handler != null) {
				handler(this, e);
			}
		}
		
		protected virtual void NotifyStart() {
			if(RequiresAdDisplayListenerEvents) {
				RegisterForAdDisplayListenerEvents();
			}
		}
		
	}

}
