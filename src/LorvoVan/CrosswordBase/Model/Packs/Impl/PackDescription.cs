/*
 * Adds a pack's descriptive fields to its id; equality needs a matching id and title, and the hash
 * is the id's.
 */
using System;
using LorvoVan.CrosswordBase.Model.Packs.API;

namespace LorvoVan.CrosswordBase.Model.Packs.Impl
{
    public class PackDescription : PackIdentification, IPackDescription
	{
		public PackDescription(string packId) : base(packId)
		{
		}
		
		public int Number { get; set; }
		public string Title { get; set; }
		public int CrosswordCount { get; set; }
		public string Size { get; set; }
		public string Difficulty { get; set; }
		public string Shape { get; set; }
		public int Offset { get; set; }

        public override string ToString()
		{
			return string.Format("[PackDescription: Number={0}, Title={1}, CrosswordCount={2}, Size={3}, Difficulty={4}, Shape={5}, Offset={6}]", Number, Title, CrosswordCount, Size, Difficulty, Shape, Offset);
		}

		#region Equality members
		
		public bool Equals(PackDescription pd)
		{
			// Number, Size and the other fields may differ between equal descriptions; a null
			// argument fails the base check before Title is read.
			return base.Equals(pd)
				&& Equals(Title, pd.Title);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as PackDescription);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion
    }
}
