/*
 * Holds the single local user record: it loads the user under one fixed id on first access,
 * creates a default user if none is stored, and keeps that object for later calls. Purchased
 * product ids are kept on the same record, and they and all settings are saved through this class.
 */
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Impl;
using LorvoVan.CrosswordBase.Storage.API;
using LorvoVan.CrosswordBase.Model.Filters.API;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Purchasing.API;

namespace LorvoVan.CrosswordBase.Controller.Impl
{
	public class LocalUserManager : ILocalUserManager, IUserProductStorage
    {
		private ILocalUser _currentUser;

		private readonly ILocalUserStorage localUserStorage;

		/// <summary>
		/// Every load and every new default user use this one id, so only one local user record is
		/// ever kept.
		/// </summary>
		const string LocalUserId = "DefaultUserId";

		public LocalUserManager(ILocalUserStorage localUserStorage)
		{
			this.localUserStorage = localUserStorage;
		}

		/// <summary>
		/// Loads the user once and caches it. A default user made here is not saved until Save is
		/// called.
		/// </summary>
		public ILocalUser CurrentUser { 
			get 
			{
				if (_currentUser == null) {
					_currentUser = localUserStorage.Load (LocalUserId);
					if (_currentUser == null) {
						_currentUser = MakeDefaultLocalUser ();
					}
				}
				return _currentUser;
			}
		}

		public void Save()
		{
			localUserStorage.Save(CurrentUser);
		}
			
		public void AddProduct(string productId)
		{
			// Adding an id that is already present neither duplicates it nor triggers a save.
			if(CurrentUser.ProductsIds.Contains(productId) == false)
			{
				CurrentUser.ProductsIds.Add(productId);
				Save();
			}
		}
			
		public bool Contains(string productId)
		{
			return CurrentUser.ProductsIds.Contains(productId);
		}

		/// <summary>
		/// Returns the user's own list, so changes to it skip the duplicate check and the save done
		/// by AddProduct.
		/// </summary>
		public IList<string> ProductsIds
		{ 
			get
			{
				return CurrentUser.ProductsIds;
			}
		}

		private ILocalUser MakeDefaultLocalUser()
		{
			// Timer, cell animations, skip-filled-cells and lock-correct-words start on; answer
			// lengths start hidden; packs start filtered to uncompleted.
			return new LocalUser()
			{
				UserID = LocalUserId,
				ProductsIds = new List<string>(),
                ShowPacksFilter = ShowPacksFilter.Uncompleted,
                PackIds = new List<string>(),
				TimerEnabled = true,
				CellAnimationsEnabled = true,
				SkipFilledCells = true,
                LockCorrectWords = true,
                ShowAnswerLength = false
			};
		}
	}
}
