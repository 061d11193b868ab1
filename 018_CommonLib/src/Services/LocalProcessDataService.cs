using CommonLib.Models;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace CommonLib.Services
{
    /// <summary>
    /// Provides operations to read, write and delete files on the local file system
    /// </summary>
    internal sealed class LocalProcessDataService : ILocalDataService
    {
        private readonly string _localApplicationFolderPath;

        public LocalProcessDataService()
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            var productName = entryAssembly?.GetCustomAttribute<AssemblyProductAttribute>()?.Product;

            // The product name forms the last path segment, so a missing entry assembly or product
            // attribute leaves no folder to use.
            if (string.IsNullOrEmpty(productName))
            {
                throw new InvalidOperationException("Cannot find folder to store the data");
            }

            _localApplicationFolderPath = System.IO.Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                "ExampleVendor",
                productName
           );

            if (!System.IO.Directory.Exists(_localApplicationFolderPath))
            {
                // CreateDirectory also creates any missing parent folders.
                System.IO.Directory.CreateDirectory(_localApplicationFolderPath);
            }
        }

        /// <summary>
        /// Removes the contents forom the specified folder
        /// </summary>
        /// <param name="targetFolderName">The name of the folder (leave empty for the root folder)</param>
        /// <param name="folderType">The type of the folder</param>
        /// <param name="itemsToExclude">List of items to exclude when cleaning the folder</param>
        /// <returns>An asynchronous result</returns>
        public async Task CleanFolderAsync(string targetFolderName, LocalFolderType folderType, IEnumerable<string>? itemsToExclude = null)
        {
            // Runs on the thread pool so that enumerating and deleting many items does not block
            // the caller.
            await Task.Run(() =>
            {
                try
                {
                    // An empty or null folder name cleans the root of the folder type. A missing
                    // folder is skipped without error.
                    if (TryGetAbsoluteItemPath(targetFolderName, folderType, out var filePath))
                    {
                        var directoryInfo = new System.IO.DirectoryInfo(filePath);
                        var excludedItems = new HashSet<string>(itemsToExclude ?? Array.Empty<string>());

                        // Files go first, then subfolders with their contents. A failure part way
                        // through stops the loop and leaves the rest in place.
                        foreach (var file in directoryInfo.GetFiles())
                        {
                            if (excludedItems.Contains(file.Name))
                            {
                                continue;
                            }

                            file.Delete();
                        }

                        foreach (var directory in directoryInfo.GetDirectories())
                        {
                            if (excludedItems.Contains(directory.Name))
                            {
                                continue;
                            }

                            directory.Delete(recursive: true);
                        }
                    }
                }
                catch (Exception exp)
                {
                    // Errors are logged and not rethrown, so callers cannot tell whether the
                    // folder was fully emptied.
                    NLogger.Error($"Error when trying to clean the folder {targetFolderName}", exp);
                }
            });
        }

        /// <summary>
        /// Creates a new file and writes the text of the corresponding string into this file
        /// </summary>
        /// <param name="fileContent">The content of the file</param>
        /// <param name="fileName">The name of the item</param>
        /// <param name="folderType">The type of the folder</param>
        /// <returns>An asynchronous result</returns>
        public async Task CreateFileAsync(string fileContent, string fileName, LocalFolderType folderType)
        {
            var folderPath = GetIsolatedStorageFolderPath(folderType);

            if (string.IsNullOrEmpty(folderPath))
            {
                throw new InvalidOperationException("Cannot determine the folder path");
            }

            // WriteAllTextAsync replaces any existing file with the same name.
            await System.IO.File.WriteAllTextAsync(System.IO.Path.Combine(folderPath, fileName), fileContent);
        }

        /// <summary>
        /// Creates a new folder in the specified folder type
        /// </summary>
        /// <param name="name">The name of the folder</param>
        /// <param name="folderType">The folder type</param>
        /// <returns>An awaitable result</returns>
        public Task CreateFolderAsync(string? name, LocalFolderType folderType)
        {
            var rootFolderPath = GetIsolatedStorageFolderPath(folderType);

            if (string.IsNullOrEmpty(rootFolderPath))
            {
                throw new InvalidOperationException("Cannot determine the folder path");
            }

            // A null or empty name only ensures that the root folder exists.
            if (!string.IsNullOrEmpty(name))
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(rootFolderPath, name));
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Deletes a file or folder in the specified folder type
        /// </summary>
        /// <param name="itemName">The name of the item to delete</param>
        /// <param name="folderType">The folder type</param>
        /// <returns>An awaitable result</returns>
        public Task DeleteItemAsync(string? itemName, LocalFolderType folderType)
        {
            if (TryGetAbsoluteItemPath(itemName, folderType, out var filePath))
            {
                // Folders need a recursive delete. File.Delete does nothing when the path no
                // longer exists, so the call after it is harmless once the folder is gone.
                if ((System.IO.File.GetAttributes(filePath) & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
                {
                    System.IO.Directory.Delete(filePath, true);
                }

                System.IO.File.Delete(filePath);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Gets the absolute path of the root folder of the specified folder type
        /// </summary>
        /// <param name="folderType">The type of the folder</param>
        /// <returns>The root folder path</returns>
        public string GetFolderPath(LocalFolderType folderType)
        {
            // Each folder type maps to its own subfolder of the application folder. Any other
            // value gives an empty string.
            return folderType switch
            {
                LocalFolderType.Local => System.IO.Path.Combine(_localApplicationFolderPath, "ODAC.Sample.Local"),
                LocalFolderType.LocalCache => System.IO.Path.Combine(_localApplicationFolderPath, "ODAC.Sample.LocalCache"),
                LocalFolderType.LocalShared => System.IO.Path.Combine(_localApplicationFolderPath, "ODAC.Sample.LocalShared"),
                LocalFolderType.Roaming => System.IO.Path.Combine(_localApplicationFolderPath, "ODAC.Sample.Roaming"),
                LocalFolderType.Temporary => System.IO.Path.Combine(_localApplicationFolderPath, "ODAC.Sample.Temporary"),
                LocalFolderType.Logs => System.IO.Path.Combine(_localApplicationFolderPath, "ODAC.Sample.Logs"),
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Determines whether the specified file exists in the specified folder type
        /// </summary>
        /// <param name="fileName">The name of the file</param>
        /// <param name="folderType">The folder type</param>
        /// <returns>An asynchronous result</returns>
        public Task<bool> ItemExistsAsync(string? fileName, LocalFolderType folderType)
        {
            // Returns true for folders as well as files. A null name checks the root folder
            // itself.
            return Task.FromResult(TryGetAbsoluteItemPath(fileName, folderType, out _));
        }

        /// <summary>
        /// Reads the fileContent in the specified file
        /// </summary>
        /// <param name="fileName">The name of the file to read</param>
        /// <param name="folderType">The type of the folder</param>
        /// <returns>An asynchronous result</returns>
        public async Task<string> ReadFileAsync(string fileName, LocalFolderType folderType)
        {
            // A missing item returns an empty string, the same as an empty file.
            var text = string.Empty;

            if (TryGetAbsoluteItemPath(fileName, folderType, out var filePath))
            {
                text = await System.IO.File.ReadAllTextAsync(filePath);
            }

            return text;
        }

        /// <summary>
        /// Reads the file content of the specified file
        /// </summary>
        /// <param name="filePath">The absolute path of the file</param>
        /// <returns>An asynchronous result</returns>
        public async Task<string> ReadFileFromPathAsync(string filePath)
        {
            var text = string.Empty;

            // Unlike the other methods, the path here is used as given and not resolved against a
            // folder type. A missing file returns an empty string.
            if (System.IO.File.Exists(filePath))
            {
                text = await System.IO.File.ReadAllTextAsync(filePath);
            }

            return text;
        }

        /// <summary>
        /// The result is true only when the combined path names an existing file or folder. A
        /// missing item makes GetAttributes throw, and the catch turns that into false.
        /// </summary>
        private bool TryGetAbsoluteItemPath(string? relativeItemPath, LocalFolderType folderType, out string filePath)
        {
            // A null or empty relative path yields the root folder of the folder type. With an
            // unknown folder type and no relative path, the result is empty.
            filePath = System.IO.Path.Combine(GetFolderPath(folderType), relativeItemPath ?? string.Empty);

            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            // To check whether the relative path is a file or a folder
            try
            {
                if ((System.IO.File.GetAttributes(filePath) & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
                {
                    return System.IO.Directory.Exists(filePath);
                }

                return System.IO.File.Exists(filePath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Ensures the root folder of the folder type exists, creating it on first use, and returns
        /// its path.
        /// </summary>
        private string GetIsolatedStorageFolderPath(LocalFolderType folderType)
        {
            if (!TryGetAbsoluteItemPath(string.Empty, folderType, out var filePath))
            {
                System.IO.Directory.CreateDirectory(filePath);
            }

            return filePath;
        }
    }
}
