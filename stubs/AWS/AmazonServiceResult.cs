// Stand-in for the callback types of the AWS SDK for Unity 3.x (Amazon.Runtime): an asynchronous call hands its
// outcome, the request with either the response or the exception, to an AmazonServiceCallback.
using System;

namespace Amazon.Runtime
{
	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);

	public class AmazonServiceResult<TRequest, TResponse>
	{
		public AmazonServiceResult(TRequest request, TResponse response, Exception exception)
		{
			Request = request;
			Response = response;
			Exception = exception;
		}

		public TRequest Request { get; }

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
