// Stand-in for the callback types of the AWS SDK for Unity 3.x (Amazon.Runtime): an asynchronous call hands its
// outcome, either the response or the exception, to an AmazonServiceCallback.
using System;

namespace Amazon.Runtime
{
	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);

	public class AmazonServiceResult<TRequest, TResponse>
	{
		public AmazonServiceResult(TResponse response, Exception exception)
		{
			Response = response;
			Exception = exception;
		}

		/// <summary>Null when the call failed.</summary>
		public TResponse Response { get; }

		/// <summary>Null when the call succeeded.</summary>
		public Exception Exception { get; }
	}

	/// <summary>Options of an asynchronous call; none are used.</summary>
	public class AsyncOptions
	{
	}
}
