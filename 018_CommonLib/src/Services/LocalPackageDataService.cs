/*
 * Maps a LocalFolderType value to one of the app's ApplicationData storage folders, then reads,
 * writes, creates, deletes and clears items there by name. One extra read method takes a full path
 * through System.IO instead. Every name lookup goes through GetItemByNameAsync, which logs and
 * then returns null for a missing item or any lookup exception. Existence checks, reads, deletes
 * and folder cleaning therefore treat failures as absence, while creation methods overwrite items
 * of the same name. Folder types without a case, CommonProgramFiles among them, only resolve in
 * GetFolderPath; the storage operations do nothing or report absence for them.
 */
using Zaltaria.NLogger;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;

namespace CommonLib.Services
{
    internal sealed class LocalPackageDataService : ILocalDataService
    {
        /// <summary>
        /// Any item counts, file or folder, and a lookup that throws is reported as false rather
        /// than propagating.
        /// </summary>
        public async Task<bool> ItemExistsAsync(string name, LocalFolderType folder) => (await GetItemByNameAsync(name, folder)) != null;

        /// <summary>
        /// Returns null when no item of that name is found, unlike ReadFileFromPathAsync, which
        /// returns an empty string for a missing file.
        /// </summary>
        public async Task<string> ReadFileAsync(string fileName, LocalFolderType folder) => (await GetItemByNameAsync(fileName, folder) is IStorageItem documento) ? await FileIO.ReadTextAsync((StorageFile)documento) : null;

        /// <summary>
        /// Takes a full file system path rather than a name inside an app folder, for example a
        /// path built from GetFolderPath.
        /// </summary>
        public async Task<string> ReadFileFromPathAsync(string filePath)
        {
            if (File.Exists(filePath))
            {
                return await File.ReadAllTextAsync(filePath);
            }
            else
            {
                // A missing file yields an empty string, so callers cannot tell it apart from an
                // existing empty file.
                return string.Empty;
            }
        }

        public async Task CreateFileAsync(string texto, string nomeArquivo, LocalFolderType folder)
        {
            // Stays null when the folder type has no case below, so nothing is created or written
            // and no error is raised.
            StorageFile documento = null;

            switch (folder)
            {
                case LocalFolderType.Local:
                    // ReplaceExisting means an existing file of the same name is overwritten
                    // instead of causing a failure; the same holds for the other cases.
                    documento = await ApplicationData.Current.LocalFolder.CreateFileAsync(nomeArquivo, CreationCollisionOption.ReplaceExisting);
                    break;
                case LocalFolderType.LocalCache:
                    documento = await ApplicationData.Current.LocalCacheFolder.CreateFileAsync(nomeArquivo, CreationCollisionOption.ReplaceExisting);
                    break;
                case LocalFolderType.LocalShared:
                    documento = await ApplicationData.Current.SharedLocalFolder.CreateFileAsync(nomeArquivo, CreationCollisionOption.ReplaceExisting);
                    break;
                case LocalFolderType.Roaming:
                    documento = await ApplicationData.Current.RoamingFolder.CreateFileAsync(nomeArquivo, CreationCollisionOption.ReplaceExisting);
                    break;
                case LocalFolderType.Temporary:
                    documento = await ApplicationData.Current.TemporaryFolder.CreateFileAsync(nomeArquivo, CreationCollisionOption.ReplaceExisting);
                    break;
            }

            if (documento != null)
            {
                await FileIO.WriteTextAsync(documento, texto);
            }
        }

        /// <summary>
        /// ReplaceExisting asks for any existing folder of this name to be replaced rather than
        /// opened, and folder types without a case do nothing at all.
        /// </summary>
        public async Task CreateFolderAsync(string nomeDiretorio, LocalFolderType folder)
        {
            switch (folder)
            {
                case LocalFolderType.Local:
                    await ApplicationData.Current.LocalFolder.CreateFolderAsync(nomeDiretorio, CreationCollisionOption.ReplaceExisting);
                    break;
                case LocalFolderType.LocalCache:
                    await ApplicationData.Current.LocalCacheFolder.CreateFolderAsync(nomeDiretorio, CreationCollisionOption.ReplaceExisting);
                    break;
                case LocalFolderType.LocalShared:
                    await ApplicationData.Current.SharedLocalFolder.CreateFolderAsync(nomeDiretorio, CreationCollisionOption.ReplaceExisting);
                    break;
                case LocalFolderType.Roaming:
                    await ApplicationData.Current.RoamingFolder.CreateFolderAsync(nomeDiretorio, CreationCollisionOption.ReplaceExisting);
                    break;
                case LocalFolderType.Temporary:
                    await ApplicationData.Current.TemporaryFolder.CreateFolderAsync(nomeDiretorio, CreationCollisionOption.ReplaceExisting);
                    break;
            }
        }

        public async Task DeleteItemAsync(string name, LocalFolderType folder)
        {
            // Works for files and folders alike; a missing name or a failed lookup makes this a
            // silent no-op.
            var documento = await GetItemByNameAsync(name, folder);
            if (documento != null)
            {
                await documento.DeleteAsync();
            }
        }

        public async Task CleanFolderAsync(string folderName, LocalFolderType folder, IEnumerable<string> excludeItems = null)
        {
            // Does nothing when the name is missing or refers to a file instead of a folder.
            var folderItem = await GetItemByNameAsync(folderName, folder);
            if (folderItem is StorageFolder folderFile)
            {
                // Only the folder's direct children are listed. A null exclusion list deletes all
                // of them; otherwise an item is kept when its Name is found in excludeItems.
                // Example: excluding a.json from a folder holding a.json and b.json deletes only
                // b.json.
                var items = (await folderFile.GetItemsAsync()).Where(i => excludeItems == null || !excludeItems.Contains(i.Name));

                foreach (var item in items)
                {
                    // Each deletion is guarded on its own, so one locked or vanished item is
                    // logged or skipped and the remaining items are still processed.
                    try
                    {
                        await item.DeleteAsync();
                    }
                    catch (UnauthorizedAccessException uae)
                    {
                        Zaltaria.NLogger.NLogger.Warn($"Erro ao deletar arquivo de cache {item.Name}: {uae.Message}");
                    }
                    catch (FileNotFoundException)
                    {
                        //Não foi possível encontrar o arquivo especificado. O arquivo já foi deletado.
                    }
                    catch (Exception ex)
                    {
                        Zaltaria.NLogger.NLogger.Warn($"Erro ao deletar arquivo de cache {item.Name}: {ex.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// This is the shared lookup behind ItemExistsAsync, ReadFileAsync, DeleteItemAsync and
        /// CleanFolderAsync. TryGetItemAsync yields null for a missing name. Each exception is
        /// caught and logged, permission errors as warnings, not-found as debug and anything else
        /// as errors, then turned into null, so callers never see a lookup failure.
        /// </summary>
        static async Task<IStorageItem> GetItemByNameAsync(string name, LocalFolderType folder)
        {
            try
            {
                switch (folder)
                {
                    case LocalFolderType.Local:
                        return await ApplicationData.Current.LocalFolder.TryGetItemAsync(name);
                    case LocalFolderType.LocalCache:
                        return await ApplicationData.Current.LocalCacheFolder.TryGetItemAsync(name);
                    case LocalFolderType.LocalShared:
                        return await ApplicationData.Current.SharedLocalFolder.TryGetItemAsync(name);
                    case LocalFolderType.Roaming:
                        return await ApplicationData.Current.RoamingFolder.TryGetItemAsync(name);
                    case LocalFolderType.Temporary:
                        return await ApplicationData.Current.TemporaryFolder.TryGetItemAsync(name);
                    // Folder types with no storage folder here, such as CommonProgramFiles, are
                    // treated as not found.
                    default:
                        return null;
                }
            }
            catch (UnauthorizedAccessException uae)
            {
                Zaltaria.NLogger.NLogger.Warn($"Erro de permissão ao tentar acessar o arquivo {name}: {uae.Message}");
                return null;
            }
            catch (FileNotFoundException fnfe)
            {
                Zaltaria.NLogger.NLogger.Debug($"Arquivo {name} ainda não foi criado ou não existe: {fnfe.Message}");
                return null;
            }
            catch (Exception ex)
            {
                Zaltaria.NLogger.NLogger.Error($"Erro ao tentar obter o arquivo {name}", ex);
                return null;
            }
        }

        /// <summary>
        /// Unlike the other methods, this also resolves CommonProgramFiles through the system
        /// special folder; any other unlisted value gives an empty string rather than throwing.
        /// </summary>
        public string GetFolderPath(LocalFolderType folder)
        {
            return folder switch
            {
                LocalFolderType.Local => ApplicationData.Current.LocalFolder.Path,
                LocalFolderType.LocalCache => ApplicationData.Current.LocalCacheFolder.Path,
                LocalFolderType.LocalShared => ApplicationData.Current.SharedLocalFolder.Path,
                LocalFolderType.Roaming => ApplicationData.Current.RoamingFolder.Path,
                LocalFolderType.Temporary => ApplicationData.Current.TemporaryFolder.Path,
                LocalFolderType.CommonProgramFiles => Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles),
                _ => string.Empty
            };
        }
    }
}
