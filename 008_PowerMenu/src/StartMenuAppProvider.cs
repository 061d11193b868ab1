/*
 * Collects launchable start menu entries and serves them from a cache. Sources are shortcut files
 * and non-empty folders in the user and all-users start menu directories, plus packaged apps that
 * are enumerated through a known folder and matched to installed packages. A load runs in the
 * background at construction and again each time the main window is activated. A semaphore lets
 * only one load run at a time, and a task completion source makes the getters wait until a load
 * has published the items added and removed since the previous load. Pinned apps are kept as a
 * JSON list of MenuEntry in application settings; each pin operation deserializes that setting
 * afresh and writes it back through SavePinnedApps on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommonLib.Extensions;
using CommonLib.Helpers;
using CommonLib.Utils;
using Zaltaria.NLogger;
using TelteVex.Properties;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Shell;
using PowerMenu;
using Windows.Management.Deployment;

/// 开始菜单视图模型
internal sealed class StartMenuAppProvider : IRepositoryItemStore
{
    #region Private Fields
    /// <summary>
    /// Looks up packages installed for the current user, either all of them or one by family name.
    /// </summary>
    private readonly PackageManager _packageManager;
    /// <summary>
    /// Awaited by the public getters. Its result is the pair (added, removed) from the latest load,
    /// and LoadingLaunchItems replaces it when a new load starts after a completed one.
    /// </summary>
    private TaskCompletionSource<(IEnumerable<ShellItem>, IEnumerable<ShellItem>)> _loadingLaunchItemsTaskCompletionSource;
    /// <summary>
    /// Start menu directory for all users, scanned for shortcuts and folders.
    /// </summary>
    private readonly string _programDataStartMenuDirectory = Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), ResourceStringLoader.GetString(668610598));
    /// <summary>
    /// Start menu directory for the current user. On a name clash its shortcuts win over those of
    /// the all-users directory.
    /// </summary>
    private readonly string _userStartMenuDirectory = Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), ResourceStringLoader.GetString(668610598));
    /// <summary>
    /// The last loaded list, sorted by Name. Each load replaces it with a new list rather than
    /// mutating it, so a previously returned reference keeps its contents.
    /// </summary>
    private List<ShellItem> cachedLaunchItemModels = [];
    /// <summary>
    /// Has a count of one and is acquired with a zero timeout, so a load requested while another is
    /// running is dropped, not queued.
    /// </summary>
    private readonly SemaphoreSlim _loadingLaunchItemsSemaphoreSlim = new(1, 1);
    /// <summary>
    /// Starts true and is set true before every load; only SetDirty(false) from a caller clears it.
    /// </summary>
    private bool isDirty = true;
    #endregion

    /// 构造函数
    public StartMenuAppProvider()
    {
        // Created before InitAsync starts, so getters called right after construction wait for the
        // first load instead of failing.
        _loadingLaunchItemsTaskCompletionSource = new TaskCompletionSource<(IEnumerable<ShellItem>, IEnumerable<ShellItem>)>();
        // Must be assigned before the culture check below, because Refresh uses it to look up
        // packages.
        _packageManager = new PackageManager();

        // When the installed UI culture differs from the stored one, the new culture is saved and
        // Refresh rebuilds the pinned entries, so their stored display names are taken again from
        // the current packages.
        string currentCulture = CultureInfo.InstalledUICulture.Name;
        if (currentCulture != Settings.GetDefault().SystemLanguage)
        {
            Settings.GetDefault().SystemLanguage = currentCulture;
            Settings.GetDefault().Save();
            Refresh();
        }

        // Outside a running WPF application this is null; no activation reloads are wired then,
        // and only the initial load runs.
        Window mainWindow = Application.Current?.MainWindow;
        if (mainWindow != null)
        {
            mainWindow.Activated += MainWindow_Activated;
        }

        // Started without awaiting; LoadingLaunchItems catches its own exceptions, so nothing
        // escapes this task.
        _ = Task.Run(InitAsync);
    }

    /// <summary>
    /// True after construction and after every window activation until a caller resets it with
    /// SetDirty(false).
    /// </summary>
    public bool HasChanges()
    {
        return isDirty;
    }

    public void SetDirty(bool value)
    {
        isDirty = value;
    }

    /// 判断文件或文件夹是否是隐藏的
    private static bool IsHidden(FileAttributes attributes)
    {
        // Bitmask test, so files that also carry other attributes still count as hidden.
        return (attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
    }

    /// 按条件获取缓存的启动项目
    public async Task<IEnumerable<ShellItem>> WhereAsync(Func<ShellItem, bool> predicate)
    {
        // The filter is deferred and runs only when the caller enumerates, over the list
        // referenced at the moment of this call.
        await _loadingLaunchItemsTaskCompletionSource.Task;
        return cachedLaunchItemModels.Where(predicate);
    }

    /// 获取新增的启动项目
    public async Task<IEnumerable<ShellItem>> GetAddedItemsAsync()
    {
        // Items in the new list that were absent from the previous cache. On the first load the
        // cache is empty, so every item counts as added.
        return (await _loadingLaunchItemsTaskCompletionSource.Task).Item1;
    }

    /// 获取移除的启动项目
    public async Task<IEnumerable<ShellItem>> GetRemovedItemsAsync()
    {
        // Items that were in the previous cache but not in the new list; both sides are compared
        // with ShellItem's default equality.
        return (await _loadingLaunchItemsTaskCompletionSource.Task).Item2;
    }

    /// 获取缓存的全部启动项目
    public async Task<IEnumerable<ShellItem>> GetAllItemsAsync()
    {
        // Returns the cache reference itself, not a copy.
        await _loadingLaunchItemsTaskCompletionSource.Task;
        return cachedLaunchItemModels;
    }

    /// 获取图标图像源
    public ImageSource GetThumbnail(ShellItem item)
    {
        // Resolves the icon path once; the kind-specific loaders below decide what to do with it.
        var convertedPath = item.IconPath();

        // 检查文件是否存在
        if (!IsValidIconPath(convertedPath))
        {
            // An invalid path is only logged here. Folder and unknown kinds ignore the path, and
            // the File branch checks it again.
            NLogger.Debug($"GetIconImageSource = [类型 : {item.Name}], 图标路径不存在: {convertedPath}, icon path {item.SourceFileName()}{ResourceStringLoader.GetString(668610685)}{item.Kind()}");
        }
        // File items get the shell icon of the file or its link target, store apps get their logo
        // URI, folders get the default folder icon, and any other kind gets the generic
        // unassociated-document icon.
        switch (item.Kind())
        {
            case AppItemKind.File:
                return DefaultUnknowFileType(convertedPath);
            case AppItemKind.StoreApp:
                return LoadFromUri(convertedPath);
            case AppItemKind.Folder:
                return DefaultFolder();
            default:
                return DefaultUnknowFileType();
        }
    }

    /// 异步处理所有启动项目加载任务
    private async Task LoadingLaunchItems()
    {
        // Returns false at once when another load holds the semaphore. That load's result then
        // serves the current waiters.
        if (!await _loadingLaunchItemsSemaphoreSlim.WaitAsync(0))
        {
            return;
        }

        try
        {
            // A load after a completed one gets a fresh completion source, so getters called after this point wait
            // for this load's result. Callers already holding the previous task keep that task's
            // result.
            if (_loadingLaunchItemsTaskCompletionSource.Task.IsCompleted)
            {
                _loadingLaunchItemsTaskCompletionSource = new TaskCompletionSource<(IEnumerable<ShellItem>, IEnumerable<ShellItem>)>();
            }

            NLogger.Debug("LaunchItemsTask Start");
            // 并行处理获取开始菜单启动项目和系统安装应用的任务
            var taskStartMenuModels = Task.Run(() => GetLaunchItems(_userStartMenuDirectory));
            // Shortcuts and folders of the all-users start menu directory.
            var taskPackageStartMenuModels = Task.Run(() => GetLaunchItems(_programDataStartMenuDirectory));
            // Packaged apps; this scan catches its own errors and returns whatever it has
            // collected.
            var taskDirectoryModels = Task.Run(() => GetInstallAppListInComputer());
            // If either directory scan throws, WhenAll rethrows and the catch below runs. In that
            // case the cache is left unchanged.
            await Task.WhenAll(taskStartMenuModels, taskPackageStartMenuModels, taskDirectoryModels);

            var list = new List<ShellItem>();
            var startMenuModels = taskStartMenuModels.Result.ToList();
            list.AddRange(startMenuModels);
            // Names are compared ignoring case. For example, a shortcut named "Tool" in both start
            // menu directories appears once, taken from the user directory. Packaged apps are not
            // deduplicated against either list.
            var startMenuNames = new HashSet<string>(startMenuModels.Select(x => x.Name), StringComparer.OrdinalIgnoreCase);
            list.AddRange(taskPackageStartMenuModels.Result.Where(x => !startMenuNames.Contains(x.Name)));
            list.AddRange(taskDirectoryModels.Result);
            // Sorted with the default, culture-sensitive string comparison.
            list = list.OrderBy(x => x.Name).ToList();

            // 计算新增和移除的项目
            var showingItemModels = list.Except(cachedLaunchItemModels); // 新增的项目
            // Both Except queries are deferred, but each captured the old cache reference when it
            // was built. Replacing the cache below therefore does not change the diff.
            var hidedItemModels = cachedLaunchItemModels.Except(list);   // 移除的项目

            // After a completed load a fresh source was created above, so this is normally true;
            // the check keeps SetResult from throwing on a completed source.
            if (!_loadingLaunchItemsTaskCompletionSource.Task.IsCompleted)
            {
                _loadingLaunchItemsTaskCompletionSource.SetResult((showingItemModels, hidedItemModels));
            }

            // The next load computes its diff against this list.
            cachedLaunchItemModels = list; // 更新缓存的启动项目
        }
        catch (Exception ex)
        {
            NLogger.Error("LoadingLaunchItems", ex);
            // Waiting getters receive two empty sequences instead of waiting forever. TrySetResult
            // does nothing if a result was already published.
            _loadingLaunchItemsTaskCompletionSource.TrySetResult((Enumerable.Empty<ShellItem>(), Enumerable.Empty<ShellItem>()));
        }
        finally
        {
            // Released in every case, so the next activation can start a new load.
            _loadingLaunchItemsSemaphoreSlim.Release();
        }
    }

    /// 获取目录下的快捷方式和文件夹项目
    public IEnumerable<ShellItem> GetLaunchItems(string directoryPath)
    {
        // Shortcut files at the top level only, followed by the immediate subfolders;
        // subdirectories are not searched for shortcuts.
        return GetPackageStartMenuLaunchItemsFromDirectory(directoryPath, false, null)
            .Concat(GetFolderLaunchItemsFromDirectory(directoryPath));
    }

    /// 获取目录下的快捷方式文件
    private static IEnumerable<ShellItem> GetPackageStartMenuLaunchItemsFromDirectory(string directoryPath, bool recursive, Func<ShellItem, bool> predicate)
    {
        // A missing directory makes GetFiles throw, which fails the whole load. Extensions are
        // compared case-sensitively with the two resource values, and one named file is excluded.
        return new DirectoryInfo(directoryPath).GetFiles("*.lnk", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
            .Where(file => (file.Extension.Equals(ResourceStringLoader.GetString(668611416)) || file.Extension.Equals(ResourceStringLoader.GetString(668611429)))
                && !file.Name.Equals(StatusResources.DesktopIni + ResourceStringLoader.GetString(668611416)))
            .Select(file => new ShellItem(file));
    }

    /// 获取目录下的非空文件夹
    private static IEnumerable<ShellItem> GetFolderLaunchItemsFromDirectory(string directoryPath)
    {
        // A folder is kept only if it holds at least one file directly (subfolders alone don't
        // count) and is not hidden. Hidden status is checked again on the wrapped ShellItem.
        return new DirectoryInfo(directoryPath).GetDirectories()
            .Where(dir => dir.GetFiles().Length != 0 && !IsHidden(dir.Attributes))
            .Select(dir => new ShellItem(dir))
            .Where(model => !IsHidden(model.FileAttributes()));
    }

    /// 处理当前系统安装的应用程序
    private List<ShellItem> GetInstallAppListInComputer()
    {
        // Builds StoreApp items. Errors skip one entry or end the enumeration, but never escape
        // this method.
        var list = new List<ShellItem>();
        try
        {
            // If enumerating the known folder fails, the outer catch logs the error and the items
            // collected so far are returned.
            foreach (var item in KnownFolderHelper.FromParsingName(ResourceStringLoader.GetString(668610966)))
            {
                // The per-entry try means one faulty entry skips only that entry.
                try
                {
                    // Entries whose ParsingName doesn't match the TryFindIndex pattern are
                    // skipped.
                    if (!TryFindIndex(item.ParsingName, out _))
                    {
                        continue;
                    }

                    // The last path segment of this property's value is taken as the package
                    // family name.
                    var link = item.Properties
                        .GetProperty(ResourceStringLoader.GetString(668610991))?
                        .ValueAsObject?.ToString();

                    if (string.IsNullOrEmpty(link))
                    {
                        continue;
                    }

                    var packageFamilyName = Path.GetFileName(link);
                    // An empty user security identifier makes the lookup run for the current user.
                    // Entries with no installed package are skipped.
                    var package = _packageManager.FindPackageForUser(string.Empty, packageFamilyName);
                    if (package == null)
                    {
                        continue;
                    }

                    // This path is what Launch hands to the shell and what Pin stores in the
                    // pinned list.
                    var fullPath = ResourceStringLoader.GetString(668611034) + item.ParsingName;

                    string logo = string.Empty;
                    try
                    {
                        // Reading the logo can throw. It is caught here so the item is still
                        // added, with an empty logo.
                        logo = package.Logo?.AbsoluteUri ?? string.Empty;
                    }
                    catch (Exception ex)
                    {
                        NLogger.Error(ResourceStringLoader.GetString(668611058) + package.Id.Name, ex);
                    }

                    // The logo is kept as an escaped absolute URI and unescaped later by
                    // LoadFromUri.
                    list.Add(new ShellItem(fullPath, item.Name, logo, AppItemKind.StoreApp));
                }
                catch (Exception ex)
                {
                    NLogger.Error($"GetPackageStartMenuLaunchItemsFromComputer : {item?.ParsingName}", ex);
                }
            }
        }
        catch (Exception ex)
        {
            NLogger.Error("GetPackageStartMenuLaunchItemsFromComputer", ex);
        }

        return list;
    }

    /// 获取图标图像源
    private static ImageSource LoadFromUri(string path)
    {
        try
        {
            // An empty logo, as stored when reading it failed, gets the generic icon.
            if (string.IsNullOrEmpty(path))
            {
                return DefaultUnknowFileType();
            }

            // Unescaped first, because the logo was stored as an escaped AbsoluteUri.
            string unescapedPath = Uri.UnescapeDataString(path);

            // Only URIs with this prefix are checked on disk through their local path; others go
            // straight to BitmapImage, and decode errors land in the catch.
            if (unescapedPath.StartsWith(ResourceStringLoader.GetString(668610923)) && !File.Exists(new Uri(unescapedPath).LocalPath))
            {
                return DefaultUnknowFileType();
            }

            var bitmap = new BitmapImage(new Uri(unescapedPath));

            if (bitmap.CanFreeze)
            {
                // A frozen bitmap can be read from threads other than the one that created it.
                bitmap.Freeze();
            }
            else
            {
                NLogger.Warn("图像不可冻结，可能影响性能。");
            }

            return bitmap;
        }
        catch (Exception ex)
        {
            NLogger.Error("获取图像失败 uriString:" + path, ex);
            return DefaultUnknowFileType();
        }
    }

    /// 加载默认文件夹图标
    private static ImageSource DefaultFolder()
    {
        // Null when the shell provides no default folder icon.
        return IconLocator.GetDefaultIcon(IconLocator.SIID_FOLDER)?.ToImageSource();
    }

    /// 处理未知文件类型
    private static ImageSource DefaultUnknowFileType()
    {
        // Null when the shell provides no icon for unassociated documents.
        return IconLocator.GetDefaultIcon(IconLocator.SIID_DOCNOASSOC)?.ToImageSource();
    }

    /// 从注册表获取关联程序的图标
    private static ImageSource GetIconFromRegistry()
    {
        using RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey(ResourceStringLoader.GetString(668612334));
        // Reads the ProgId chosen by the user from a current-user key. No ProgId means no registry
        // icon.
        string progId = userChoiceKey.GetValueOrDefault(ResourceStringLoader.GetString(668612162));

        if (string.IsNullOrWhiteSpace(progId))
        {
            return null;
        }

        // 通过 ProgID 查找关联的图标
        using RegistryKey progIdKey = Registry.ClassesRoot.OpenSubKey(progId + ResourceStringLoader.GetString(668612173));
        // The default value of the ProgId's icon key holds the icon location.
        string iconValue = progIdKey.GetValueOrDefault(string.Empty);

        if (string.IsNullOrWhiteSpace(iconValue))
        {
            return null;
        }

        // 处理带索引的情况
        var match = StringRegEx.GetQuoteTextRegex().Match(iconValue);
        // When the pattern finds no quoted text, Groups[1].Value is empty and File.Exists fails,
        // so the method returns null.
        if (match != null)
        {
            string iconPath = match.Groups[1].Value;
            if (File.Exists(iconPath))
            {
                return IconLocator.GetIconFromPath(iconPath)?.ToImageSource();
            }
        }

        return null;
    }

    /// 加载未知类型文件图标
    private static ImageSource DefaultUnknowFileType(string path)
    {
        // Gives the file's own shell icon, or its link target's icon, falling back to the generic
        // icon on any error.
        try
        {
            if (!IsValidIconPath(path))
            {
                NLogger.Info("不是有效的路径" + path);
                return DefaultUnknowFileType();
            }

            // Files with this extension use the registry icon, falling back to the generic icon.
            if (path.EndsWith(ResourceStringLoader.GetString(668611429), StringComparison.OrdinalIgnoreCase))
            {
                return GetIconFromRegistry() ?? DefaultUnknowFileType();
            }

            using ShellObject shellObject = ShellObject.FromParsingName(path);

            // For shortcuts, the icon comes from the target when the target looks like a path;
            // otherwise from the link file itself.
            if (shellObject.IsLink)
            {
                var target = shellObject.Properties.System.Link.TargetParsingPath.Value;
                if (IsValidIconPath(target))
                {
                    path = target;
                }
            }

            return IconLocator.GetIconFromPath(path)?.ToImageSource();
        }
        catch (Exception ex)
        {
            NLogger.Error("DefaultUnknowFileType[path" + path, ex);
            return DefaultUnknowFileType();
        }
    }

    /// 获取字符的位置
    private static bool TryFindIndex(string input, out string beforeChar)
    {
        // beforeChar holds the text before the first match; the caller here only uses the returned
        // bool.
        beforeChar = string.Empty;

        var match = Regex.Match(input, ResourceStringLoader.GetString(668612562));
        if (match.Success)
        {
            beforeChar = input[..input.IndexOf(match.Value)];
            return true;
        }

        return false;
    }

    /// 启动项目
    public bool Launch(ShellItem model)
    {
        try
        {
            // Shell execution is needed for shortcuts and shell paths, which are not executables.
            // Any start failure is logged and returns false.
            Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = model.SourceFileName(), WindowStyle = ProcessWindowStyle.Maximized });
            NLogger.Info($"成功启动应用: {model.Name}, FullPath: {model.SourceFileName()}");
            return true;
        }
        catch (Exception ex)
        {
            NLogger.Error($"启动应用失败: {model.Name}", ex);
            return false;
        }
    }

    /// 根据显示名称获得应用包
    public ShellItem FindByName(string fileName)
    {
        // The first installed package whose display name equals fileName, ignoring case; null when
        // none matches.
        var package = _packageManager.FindPackagesForUser(string.Empty)
            .FirstOrDefault(x => x.DisplayName.Equals(fileName, StringComparison.OrdinalIgnoreCase));
        if (package == null)
        {
            return null;
        }

        // This logo is stored as an unescaped AbsolutePath, unlike the escaped AbsoluteUri used in
        // GetInstallAppListInComputer.
        return new ShellItem(
            ResourceStringLoader.GetString(668611034) + package.Id.FamilyName + ResourceStringLoader.GetString(668612374),
            package.DisplayName,
            package.Logo.AbsolutePath,
            AppItemKind.StoreApp);
    }

    /// 获取应用程序列表
    public IEnumerable<ShellItem> GetPinnedApps()
    {
        IEnumerable<MenuEntry> models = [];
        try
        {
            // IsNullOrEmpty also covers a JSON literal null.
            models = JsonSerializer.Deserialize<IEnumerable<MenuEntry>>(Settings.GetDefault().PinnedAppsList);
            if (models.IsNullOrEmpty())
            {
                return [];
            }
        }
        catch (Exception ex)
        {
            NLogger.Error($"PinnedAppsList：{Settings.GetDefault().PinnedAppsList}", ex);

            // On a parse error the setting's declared default is parsed instead. If that default
            // is absent, models stays empty and nothing is returned.
            var defaultValue = Settings.GetDefault().Properties["PinnedAppsList"].DefaultValue as string;
            if (defaultValue != null)
            {
                models = JsonSerializer.Deserialize<IEnumerable<MenuEntry>>(defaultValue);
            }
        }

        var newApps = new List<ShellItem>();
        // Fetched once and searched for every packaged entry.
        var allPackages = _packageManager.FindPackagesForUser(string.Empty);

        foreach (var model in models)
        {
            try
            {
                // For packaged entries Pin stored the family name in Name, so the match is made on
                // that field.
                if (model.FullPath.StartsWith(ResourceStringLoader.GetString(668610966)))
                {
                    var package = allPackages.FirstOrDefault(x => x.Id.FamilyName.Equals(model.Name, StringComparison.OrdinalIgnoreCase));
                    if (package != null)
                    {
                        string logo = string.Empty;
                        ActionHelper.SafeInvoke(
                            () => logo = package.Logo.AbsolutePath,
                            ex => NLogger.Warn(ResourceStringLoader.GetString(668611442) + package.Id.FamilyName + ", FullPath: " + ex.Message));

                        newApps.Add(new ShellItem(model.FullPath, model.DisplayName, logo, AppItemKind.StoreApp));
                    }
                    else
                    {
                        // The package is no longer installed, so the entry is dropped from the
                        // saved pinned list. Unpin removes it.
                        Unpin(new ShellItem(model.FullPath, string.Empty, string.Empty, AppItemKind.StoreApp));
                    }
                }
                else
                {
                    // Entries whose file no longer exists are removed from settings by Unpin and
                    // skipped. Each removal saves the setting immediately.
                    if (!File.Exists(model.FullPath))
                    {
                        var item = new ShellItem();
                        item.SourceFileName(model.FullPath);
                        Unpin(item);
                        continue;
                    }

                    newApps.Add(new ShellItem(model.FullPath));
                }
            }
            catch (Exception ex)
            {
                NLogger.Error("GetInstallApps 解析app时发生异常 : ", ex);
            }
        }

        // Sorted by Name with the default, culture-sensitive comparison.
        return newApps.OrderBy(x => x.Name);
    }

    /// 添加应用程序到固定列表
    public bool Pin(ShellItem model)
    {
        // Both a display name and a source path are required.
        if (string.IsNullOrEmpty(model.Name) || string.IsNullOrEmpty(model.SourceFileName()))
        {
            return false;
        }

        // Packaged entries store the family name taken from their path, others their display name.
        // If no family name can be extracted, the pin is refused.
        string saveName = model.SourceFileName().StartsWith(ResourceStringLoader.GetString(668610966)) ? GetPackageFamilyName(model.SourceFileName()) : model.Name;
        if (string.IsNullOrEmpty(saveName))
        {
            return false;
        }

        // A setting that deserializes to null refuses the pin rather than starting a new list.
        var models = JsonSerializer.Deserialize<List<MenuEntry>>(Settings.GetDefault().PinnedAppsList);
        if (models == null)
        {
            return false;
        }

        models.Add(new MenuEntry(model.SourceFileName(), saveName, model.Name));

        NLogger.Info("添加应用操作成功,应用 : " + model.Name + ResourceStringLoader.GetString(668611712));

        return SavePinnedApps(models);
    }

    /// 从固定列表移除应用程序
    public bool Unpin(ShellItem model)
    {
        // Matches on an exact, case-sensitive FullPath, and only the first match is removed.
        var models = JsonSerializer.Deserialize<List<MenuEntry>>(Settings.GetDefault().PinnedAppsList);
        if (models == null || models.Count == 0)
        {
            return false;
        }

        var app = models.FirstOrDefault(x => x.FullPath == model.SourceFileName());
        if (app == null || !models.Remove(app))
        {
            return false;
        }

        NLogger.Info(ResourceStringLoader.GetString(668611738) + model.SourceFileName() + ResourceStringLoader.GetString(668611755));

        return SavePinnedApps(models);
    }

    /// 判断是否已固定应用程序
    public bool IsPinned(ShellItem model)
    {
        // Uses the same exact FullPath comparison as Unpin.
        var models = JsonSerializer.Deserialize<List<MenuEntry>>(Settings.GetDefault().PinnedAppsList);
        if (models == null || models.Count == 0)
        {
            return false;
        }

        return models.Any(x => x.FullPath == model.SourceFileName());
    }

    /// 保存固定应用程序列表
    private static bool SavePinnedApps(IEnumerable<MenuEntry> models)
    {
        try
        {
            // The write runs on the UI dispatcher, since callers may run on pool threads. With no
            // current application nothing is written, but true is still returned.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                Settings.GetDefault().PinnedAppsList = JsonSerializer.Serialize(models);
                Settings.GetDefault().Save();
            });
            return true;
        }
        catch (Exception ex)
        {
            NLogger.Error("SaveUserPassKeys : ", ex);
            return false;
        }
    }

    /// 获取程序包家族名称
    private static string GetPackageFamilyName(string input)
    {
        // Returns the first capture group, or an empty string when the pattern doesn't match.
        var match = Regex.Match(input, ResourceStringLoader.GetString(668611815));
        return match.Success ? match.Groups[1].Value : string.Empty;
    }

    /// 刷新固定应用程序列表
    public void Refresh()
    {
        // Rewrites the whole pinned list. Entries whose package or file is gone are left out of
        // the saved result.
        var models = JsonSerializer.Deserialize<List<MenuEntry>>(Settings.GetDefault().PinnedAppsList);
        if (models == null || models.Count == 0)
        {
            return;
        }

        var newApps = new List<MenuEntry>();
        var packages = _packageManager.FindPackagesForUser(string.Empty);

        foreach (var model in models)
        {
            // A packaged entry is kept only while its package is installed. Its display name is
            // the package's, replaced by the known-folder item's name when their combined paths
            // match ignoring case.
            if (model.FullPath.StartsWith(ResourceStringLoader.GetString(668610966)))
            {
                var packageFamilyName = GetPackageFamilyName(model.FullPath);
                var package = packages.FirstOrDefault(x =>
                    x.Id.FamilyName.Equals(packageFamilyName, StringComparison.OrdinalIgnoreCase));

                if (package != null)
                {
                    string displayName = package.DisplayName;
                    foreach (var item in KnownFolderHelper.FromParsingName(ResourceStringLoader.GetString(668610966)))
                    {
                        if (Path.Combine(ResourceStringLoader.GetString(668610966), item.ParsingName).Equals(model.FullPath, StringComparison.OrdinalIgnoreCase))
                        {
                            displayName = item.Name;
                            break;
                        }
                    }

                    // The family name is re-extracted from FullPath, which also corrects entries
                    // saved with another Name.
                    newApps.Add(new MenuEntry(model.FullPath, packageFamilyName, displayName));
                }
            }
            else if (File.Exists(model.FullPath))
            {
                var launchItemModel = new ShellItem(model.FullPath);
                // Name and display name are re-read from the file through ShellItem.
                newApps.Add(new MenuEntry(launchItemModel.SourceFileName(), launchItemModel.Name, launchItemModel.Name));
            }
        }

        // Saved even when entries were dropped; if every entry is gone, an empty list is stored.
        SavePinnedApps(newApps);
    }

    /// 判断路径是否有效图标路径
    private static bool IsValidIconPath(string path)
    {
        // Only the shape of the string is checked, never whether the file exists: any non-blank
        // text containing a slash or backslash passes, and so does text with the resource prefix.
        return !string.IsNullOrWhiteSpace(path) // 确保字符串不为空且不为空白字符
            && (
                path.Contains('\\') || // 情况 1：路径中包含分隔符
                path.Contains('/') || // 情况 1：路径中包含分隔符
                path.StartsWith(ResourceStringLoader.GetString(668611831)) // 情况 2：以 ms-appx:/// 开头
                );
    }

    /// 处理窗口激活事件
    private async void MainWindow_Activated(object sender, EventArgs e)
    {
        // Each activation marks the cache dirty and requests a load. A request made while a load
        // is running is dropped by the semaphore.
        SetDirty(true);
        await LoadingLaunchItems();
    }

    /// 初始化启动项目
    private async Task InitAsync()
    {
        // The first load; it publishes the result that getters created in the constructor are
        // waiting for.
        SetDirty(true);
        await LoadingLaunchItems();
    }
}
