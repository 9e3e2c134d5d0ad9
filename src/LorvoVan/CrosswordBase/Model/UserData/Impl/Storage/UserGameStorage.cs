/*
 * Stores each user game as one JSON text file, named from the user and puzzle IDs and read,
 * written or deleted through the injected text file manager. UserGameJSONSerializer does the
 * conversion in both directions. Loading returns null when the file yields no text, and
 * UserGameManager treats that as its cue to build a fresh default game.
 */
using System;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Metadata;
using Brametor.Common.Vendor.JSON;
using UnityEngine;
using LorvoVan.CrosswordBase.Model.Parser.Impl;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Cells;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Serialization;
using LorvoVan.CrosswordBase.Model.UserData.API.Storage;
using Brametor.Common.Persistence.API;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl.Storage
{
	public class UserGameStorage : IUserGameStorage
	{
		protected readonly ITextFileManager TextFileManager;
		private readonly UserGameJSONSerializer userGameJSONSerializer = new UserGameJSONSerializer();



		public UserGameStorage(ITextFileManager textFileManager)
		{
			if (textFileManager == null)
				throw new ArgumentNullException("textFileManager");
			this.TextFileManager = textFileManager;
		}



		/// <summary>
		/// Virtual so a subclass can place files elsewhere; the text file manager resolves the
		/// relative path.
		/// </summary>
		protected virtual string GetFilepath(string userGameId)
		{
			return TextFileManager.MakeFilepath("Mutable/UserGames/" + userGameId + ".txt");
		}


		public IUserGame LoadUserGame(string userID, string puzzleId)
		{
			string userGameID = GetUserGameId(userID, puzzleId);
			string userGameFilepath = GetFilepath(userGameID);
			IUserGame userGame = null;

			string serializedUserGame = TextFileManager.ReadStringFromFile(userGameFilepath);
			// Null or empty text means there is no saved game, so null is returned without calling
			// the serializer.
			if (!string.IsNullOrEmpty(serializedUserGame))
			{
				userGame = userGameJSONSerializer.Deserialize(serializedUserGame);
			}
			return userGame;
		}


		public void SaveUserGame(IUserGame userGame)
		{
			string serializedUserGame = userGameJSONSerializer.Serialize(userGame);
			string userGameID = GetUserGameId(userGame.UserID, userGame.Puzzle.PuzzleID);
			string filepath = GetFilepath(userGameID);
			TextFileManager.WriteStringToFile(serializedUserGame, filepath);
		}


		public void DeleteUserGame(string userID, string puzzleID)
		{
			string userGameID = GetUserGameId(userID, puzzleID);
			string filepath = GetFilepath(userGameID);
			TextFileManager.DeleteFile(filepath);
		}
		
		
		/// <summary>
		/// Example: user "u1" and puzzle "p7" give "u1_p7", which is stored as
		/// Mutable/UserGames/u1_p7.txt.
		/// </summary>
		private string GetUserGameId(string userID, string puzzleID)
		{
			return string.Format("{0}_{1}", userID, puzzleID);
		}
	}
}
