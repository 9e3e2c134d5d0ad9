/*
 * Abstract base for migration helpers that only stores the index, user-pack, pack-metadata and
 * local-user services given to its constructor, in protected fields for subclasses to work with.
 */
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Cells;
using UnityEngine;

namespace LorvoVan.CrosswordBase.Model.Helpers.Impl
{
	public abstract class MigrationHelper
	{
		protected readonly IGetIndexPacksUseCase GetIndexPacksUseCase;
		protected readonly IGetUserPacksUseCase GetUserPacksUseCase;
		protected readonly IPackIndexManager PackIndexManager;
		protected readonly IPackMetadataManager PackMetadataManager;
		protected readonly ILocalUserManager LocalUserManager;

		protected MigrationHelper(
			IGetIndexPacksUseCase getIndexPacksUseCase,
			IGetUserPacksUseCase getUserPacksUseCase,
			IPackIndexManager packIndexManager,
			IPackMetadataManager packMetadataManager,
			ILocalUserManager localUserManager)
		{
			GetIndexPacksUseCase = getIndexPacksUseCase;
			GetUserPacksUseCase = getUserPacksUseCase;
			PackIndexManager = packIndexManager;
			PackMetadataManager = packMetadataManager;
			LocalUserManager = localUserManager;
		}

		/// <summary>
		/// Empty by default, so a subclass that does not override it leaves all data untouched; an
		/// override works through the protected services set by the constructor.
		/// </summary>
		public virtual void MigrateIfNeeded()
		{
		}
	}
}
