/*
 * Supplies the Cognito identity pool ID and the Cognito and S3 region names, both US East 1, to
 * the shared AWS manager.
 */
using Amazon;
using Brametor.Common.AWS.Impl;

namespace LorvoVan.BrametorCrossword.AWS {
    public class RCAWSManager : AWSManager {
		protected override string IdentityPoolId => "YOUR_COGNITO_IDENTITY_POOL_ID";

        protected override string CognitoPoolRegion => RegionEndpoint.USEast1.SystemName;
        protected override string S3Region => RegionEndpoint.USEast1.SystemName;
    }
}
