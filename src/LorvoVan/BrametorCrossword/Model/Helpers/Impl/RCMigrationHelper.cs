/*
 * Runs one-time upgrades of stored crossword pack data, on top of the upgrades the base
 * MigrationHelper already performs. MigrateIfNeeded runs the base upgrades first and then five
 * versioned steps in a fixed order. Each step reads a boolean PlayerPrefs flag, does its work only
 * if the flag is not set, and then sets the flag so later launches skip it. The work reads packs
 * through the use cases and pack index manager that the base holds, gets per-pack author info from
 * the RCPackAuthorHelper singleton, and writes changes back through PackMetadataManager or
 * LocalUserManager. A flag is set only after its work returns, so an exception partway through
 * leaves it unset and the whole step runs again next time.
 */
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Model.Helpers.Impl;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.Impl;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.Filters.API;
using LorvoVan.BrametorCrossword.Model.Authors.Impl;

namespace LorvoVan.BrametorCrossword.Model.Helpers.Impl
{
    public class RCMigrationHelper : MigrationHelper
    {
        /// <summary>
        /// The constructor only forwards its dependencies to the base class, which exposes them as
        /// GetIndexPacksUseCase, GetUserPacksUseCase, PackIndexManager, PackMetadataManager and
        /// LocalUserManager for the steps below.
        /// </summary>
        public RCMigrationHelper(IGetIndexPacksUseCase getIndexPacksUseCase, IGetUserPacksUseCase getUserPacksUseCase, 
                                 IPackIndexManager packIndexManager, IPackMetadataManager packMetadataManager,
                                 ILocalUserManager localUserManager) :
            base(getIndexPacksUseCase, getUserPacksUseCase, packIndexManager, packMetadataManager, localUserManager)
        {
        }

        /*-------------------------------------------------------------------------------------------------------------
         * 
         * PUBLIC METHODS
         * 
         *------------------------------------------------------------------------------------------------------------*/
        public override void MigrateIfNeeded()                       
        {
            // The base upgrades run first, so every step here sees data in the state the base
            // leaves it.
            base.MigrateIfNeeded();
            // The order matters. The 1.1.5 step fills the pack index from the user's packs, and
            // every later step walks PackIndexManager.Index, so on a first run those later steps
            // depend on that index. The 1.2.8 step also derives Difficulty again, so its value
            // replaces the one the 1.1.9 step wrote.
            Perform_1_1_5_Migration();
            Perform_1_1_9_Migration();
            Perform_1_2_2_Migration();
            Perform_1_2_3_Migration();
            Perform_1_2_8_Migration();
        }

        /*-------------------------------------------------------------------------------------------------------------
         * 
         * PRIVATE METHODS
         * 
         *------------------------------------------------------------------------------------------------------------*/
        private void Perform_1_1_5_Migration()
        {
            // Each versioned step has its own key, so each step is recorded as done on its own;
            // this key has no version suffix.
            if (!PlayerPrefsHelper.GetBool("mobi.lorvovan.crossword.packMigrationKey"))
            {
                // The index is built first so that AssignSizeToCurrentPacks, which walks
                // PackIndexManager.Index, also covers the user packs added here.
                MigratePackIndex();
                MigratePSharpPacksTitles();
                AssignSizeToCurrentPacks();
                // The flag is written only after all three operations finish.
                PlayerPrefsHelper.SetBool("mobi.lorvovan.crossword.packMigrationKey", true);
            }
        }
        /// <summary>
        /// Builds one index entry per user pack, holding only its PackId, and registers all of them
        /// in a single AddToIndex call. For example, user packs "a" and "b" give two PackInfo
        /// entries. When UserPacks is null nothing is added.
        /// </summary>
        private void MigratePackIndex()
        {
            var userPacks = GetUserPacksUseCase.UserPacks;
            if (userPacks != null)
            {
                // The PackIndex instance only serves as the container for the list passed to
                // AddToIndex.
                var packIndex = new PackIndex();
                foreach (var userPack in userPacks)
                {
                    IPackInfo packInfo = new PackInfo
                    {
                        PackId = userPack.PackId
                    };
                    packIndex.Packs.Add(packInfo);
                }

                PackIndexManager.AddToIndex(packIndex.Packs);
            }
        }

        /// <summary>
        /// Only user packs that the author class reports as old-format get a new title. Each such
        /// pack is saved on its own, and all other packs are left untouched and unsaved.
        /// </summary>
        private void MigratePSharpPacksTitles()
        {
            var userPacks = GetUserPacksUseCase.UserPacks;
            if (userPacks != null)
            {
                foreach (var userPack in userPacks)
                {
                    var packId = userPack.PackId;
                    if (PeterSharpPackInfo.IsOldPeterSharpPack(packId))
                    {
                        userPack.Title = PeterSharpPackInfo.GetPeterSharpNewPackTitle(packId);
                        PackMetadataManager.Save(userPack);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the pack index, loads each pack's metadata through GetIndexPacksUseCase, and sets
        /// Size from the author info that matches the pack id. Index entries with no metadata are
        /// skipped, and a pack with no matching author keeps its Size.
        /// </summary>
        private void AssignSizeToCurrentPacks()
        {
            var packIndex = PackIndexManager.Index;
            if (packIndex != null)
            {
                foreach (var pack in packIndex.Packs)
                {
                    var packMetadata = GetIndexPacksUseCase.GetPack(pack.PackId);
                    if (packMetadata != null)
                    {
                        var authorInfo = RCPackAuthorHelper.Instance.GetPackAuthorInfo(packMetadata.PackId);
                        if (authorInfo != null)
                        {
                            packMetadata.Size = authorInfo.GetPackSize(packMetadata.PackId);
                        }
                        // Save sits outside the author check, so every pack that is found is
                        // written back even when nothing changed.
                        PackMetadataManager.Save(packMetadata);
                    }
                }
            }
        }

        private void Perform_1_1_9_Migration()
        {
            // When this flag is set, the step does nothing.
            if (!PlayerPrefsHelper.GetBool("mobi.lorvovan.crossword.packMigrationKey.1.1.9"))
            {
                AssignDifficultyToCurrentPacks();
                PlayerPrefsHelper.SetBool("mobi.lorvovan.crossword.packMigrationKey.1.1.9", true);
            }
        }

        /// <summary>
        /// Works the same way as AssignSizeToCurrentPacks but sets Difficulty. On a first run the
        /// 1.2.8 step later derives and saves Difficulty again.
        /// </summary>
        private void AssignDifficultyToCurrentPacks()
        {
            var packIndex = PackIndexManager.Index;
            if (packIndex != null)
            {
                foreach (var pack in packIndex.Packs)
                {
                    var packMetadata = GetIndexPacksUseCase.GetPack(pack.PackId);
                    if (packMetadata != null)
                    {
                        var authorInfo = RCPackAuthorHelper.Instance.GetPackAuthorInfo(packMetadata.PackId);
                        if (authorInfo != null)
                        {
                            packMetadata.Difficulty = authorInfo.GetPackDifficulty(packMetadata.PackId);
                        }
                        PackMetadataManager.Save(packMetadata);
                    }
                }
            }
        }

        private void Perform_1_2_2_Migration()
        {
            if (!PlayerPrefsHelper.GetBool("mobi.lorvovan.crossword.packMigrationKey.1.2.2"))
            {
                AssignShapeToCurrentPacks();
                PlayerPrefsHelper.SetBool("mobi.lorvovan.crossword.packMigrationKey.1.2.2", true);
            }
        }

        /// <summary>
        /// Works the same way as the size step but sets Shape from the matching author info. Packs
        /// with no matching author are still saved unchanged.
        /// </summary>
        private void AssignShapeToCurrentPacks()
        {
            var packIndex = PackIndexManager.Index;
            if (packIndex != null)
            {
                foreach (var pack in packIndex.Packs)
                {
                    var packMetadata = GetIndexPacksUseCase.GetPack(pack.PackId);
                    if (packMetadata != null)
                    {
                        var authorInfo = RCPackAuthorHelper.Instance.GetPackAuthorInfo(packMetadata.PackId);
                        if (authorInfo != null)
                        {
                            packMetadata.Shape = authorInfo.GetPackShape(packMetadata.PackId);
                        }
                        PackMetadataManager.Save(packMetadata);
                    }
                }
            }
        }

        private void Perform_1_2_3_Migration()
        {
            if (!PlayerPrefsHelper.GetBool("mobi.lorvovan.crossword.packMigrationKey.1.2.3"))
            {
                AssignAndrewRiesPuzzleTitles();
                PlayerPrefsHelper.SetBool("mobi.lorvovan.crossword.packMigrationKey.1.2.3", true);
            }
        }

        /// <summary>
        /// Only packs that the helper maps to this author class are touched. Each puzzle's title is
        /// looked up by PuzzleId, and a null or empty result keeps the existing title. The pack is
        /// saved once, after all of its puzzles are handled.
        /// </summary>
        private void AssignAndrewRiesPuzzleTitles()
        {
            var packIndex = PackIndexManager.Index;
            if (packIndex != null)
            {
                foreach (var pack in packIndex.Packs)
                {
                    var packMetadata = GetIndexPacksUseCase.GetPack(pack.PackId);
                    if (packMetadata != null && RCPackAuthorHelper.Instance.IsAndrewRiesPack(packMetadata.PackId))
                    {
                        foreach (var puzzleMetadata in packMetadata.PuzzleMetadatas)
                        {
                            var title = AndrewRiesPackInfo.GetAndrewRiesPuzzleTitle(puzzleMetadata.PuzzleId);
                            if (!string.IsNullOrEmpty(title))
                            {
                                puzzleMetadata.Title = title;
                            }
                        }
                        PackMetadataManager.Save(packMetadata);
                    }
                }
            }
        }

        private void Perform_1_2_8_Migration()
        {
            // Both operations below are done under a single flag, so they are recorded as done
            // together.
            if (!PlayerPrefsHelper.GetBool("mobi.lorvovan.crossword.packMigrationKey.1.2.8"))
            {
                UpdatePackDifficultyLevelsFillProgressAndUnlockPuzzles();
                AssignDefaultShowPacksFilterToLocalUser();
                PlayerPrefsHelper.SetBool("mobi.lorvovan.crossword.packMigrationKey.1.2.8", true);
            }
        }

        /// <summary>
        /// For each indexed pack with metadata, this derives Difficulty again when an author
        /// matches, calls UpdateFillProgress and UpdateCompleted on the metadata, clears Locked on
        /// every puzzle, and then saves the pack.
        /// </summary>
        private void UpdatePackDifficultyLevelsFillProgressAndUnlockPuzzles()
        {
            var packIndex = PackIndexManager.Index;
            if (packIndex != null)
            {
                foreach (var pack in packIndex.Packs)
                {
                    var packMetadata = GetIndexPacksUseCase.GetPack(pack.PackId);
                    if (packMetadata != null)
                    {
                        var authorInfo = RCPackAuthorHelper.Instance.GetPackAuthorInfo(packMetadata.PackId);
                        if (authorInfo != null)
                        {
                            packMetadata.Difficulty = authorInfo.GetPackDifficulty(packMetadata.PackId);
                        }
                        packMetadata.UpdateFillProgress();
                        packMetadata.UpdateCompleted();
                        foreach (var puzzleMetadata in packMetadata.PuzzleMetadatas)
                        {
                            // Every puzzle is unlocked, whatever its earlier state was.
                            puzzleMetadata.Locked = false;
                        }
                        PackMetadataManager.Save(packMetadata);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces whatever filter the current user had with Uncompleted, and then persists the
        /// user through LocalUserManager.Save.
        /// </summary>
        private void AssignDefaultShowPacksFilterToLocalUser()
        {
            LocalUserManager.CurrentUser.ShowPacksFilter = ShowPacksFilter.Uncompleted;
            LocalUserManager.Save();
        }
    }
}
