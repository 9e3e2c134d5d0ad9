// Stand-in for Amazon.RegionEndpoint of the AWS SDK: an AWS region named by its system name (e.g. "us-east-1").
// Regions are only names here; the S3 stand-in sends every request to the local address in CROSSWORD_S3_URL.
using System.Collections.Generic;

namespace Amazon
{
	public sealed class RegionEndpoint
	{
		private static readonly Dictionary<string, RegionEndpoint> regions = new Dictionary<string, RegionEndpoint>();

		public static readonly RegionEndpoint USEast1 = GetBySystemName("us-east-1");

		private RegionEndpoint(string systemName)
		{
			SystemName = systemName;
		}

		public string SystemName { get; }

		/// <summary>The region with that system name; the same object for the same name.</summary>
		public static RegionEndpoint GetBySystemName(string systemName)
		{
			lock (regions)
			{
				RegionEndpoint region;
				if (!regions.TryGetValue(systemName, out region))
				{
					region = new RegionEndpoint(systemName);
					regions.Add(systemName, region);
				}
				return region;
			}
		}
	}
}
