/*
 * Describes one external look-up service by id, display name and URL format string, builds a query
 * URL from look-up parameters, and treats two sources as equal when their ids match.
 */
using System;
using LorvoVan.CrosswordBase.Model.LookUp.API;

namespace LorvoVan.CrosswordBase.Model.LookUp.Impl
{
	public class LookUpSource : ILookUpSource
	{
		public LookUpSource (string id, string displayName, string rawURL)
		{
			Id = id;
			DisplayName = displayName;
			RawURL = rawURL;
		}

		#region ILookUpSource implementation

		public string Id { get; private set; }
		public string DisplayName { get; private set; }
		public string RawURL { get; private set; }

		public string GetQueryURL (ILookUpParams lookUpParams)
		{
			// RawURL is a composite format string where {0} gets the escaped clue, {1} the escaped
			// pattern and {2} the pattern length; for example, a three-character pattern fills {2}
			// with 3. Uri.EscapeDataString throws on a null Clue or Pattern.
			string queryURL = string.Format (RawURL, Uri.EscapeDataString (lookUpParams.Clue), Uri.EscapeDataString (lookUpParams.Pattern), lookUpParams.Pattern.Length);
			// Each value is escaped as data before it goes in, so a "&", "#" or "+" in the clue stays in the clue.
			return queryURL;
		}

		public override string ToString ()
		{
			return string.Format ("[LookUpSource: Id={0}, DisplayName={1}, RawURL={2}]", Id, DisplayName, RawURL);
		}

		#endregion

        #region Equality members
        public override bool Equals(object obj)
        {
            return Equals(obj as ILookUpSource);
        }
		public bool Equals(ILookUpSource src) 
		{
			if (object.ReferenceEquals (src, null)) 
			{
				return false;
			}
			return Object.Equals (Id, src.Id);     
		}
        public override int GetHashCode()
        {
            // Only Id is hashed, in line with Equals, so equal sources hash alike.
            return Id.GetHashCode();
        }
        #endregion
	}
}
