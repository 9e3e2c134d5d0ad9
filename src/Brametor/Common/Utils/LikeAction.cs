/*
 * Internal enum of two social open actions.
 */
using UnityEngine;

namespace Brametor.Common.Utils
{
    enum LikeAction
    {
        OpenFacebook,
        OpenTwitter
    }
}
