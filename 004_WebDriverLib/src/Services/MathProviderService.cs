/*
 * Turns MathML and LaTeX into Braille, spoken text or MathML by loading local HTML snippet pages
 * in one shared headless Chrome instance, driven through Selenium, and running their scripts. The
 * constructor starts a background task. It downloads the pinned Chrome and ChromeDriver builds
 * into the Selenium cache if they are missing, creates the driver, and then deletes other cached
 * versions. Every conversion first waits on that task and returns an empty string if no driver
 * exists. Braille uses its own snippet page, while the LaTeX and speech paths share a MathJax
 * page. Each public method retries once on a WebDriverException after recreating the driver.
 */
using Zaltaria.NLogger;
using Microsoft.Win32;
using OpenQA.Selenium.Chrome;
using System;
using System.Globalization;
using System.IO.Compression;
using System.Net.Http;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using WebDriverLib.Constants;
using WebDriverLib.Services.Interfaces;
using System.Threading.Tasks;

namespace WebDriverLib.Services
{
    public class MathProviderService : IMathProviderService
    {
        /// <summary>
        /// The single browser shared by every conversion. SetupChromeDriver replaces it, and it
        /// stays null when startup fails, which the conversion paths answer with an empty string or
        /// false.
        /// </summary>
        private ChromeDriver _chromeDriver;
        /// <summary>
        /// This continuation completes whether or not startup succeeded, because ContinueWith runs
        /// on any outcome. Waiting on it therefore never surfaces a download or driver error; a
        /// failed startup only shows as a null driver.
        /// </summary>
        private readonly Task _started;

        /// <summary>
        /// Subkey under the current user's hive that holds the Braille math code. A missing key or
        /// value falls back to the Nemeth constant.
        /// </summary>
        private const string MathCodeRegistryKey = @"SOFTWARE\Zaltaria\Settings";
        private const string MathCodeValueName = "MathBrailleCode";
        private const string Mathml2Braille = "Mathml2braille";
        private const string MathMl2BrailleSnippet = "MathSnippet.xhtml";
        private const string MathJax = "MathJax";
        private const string MathJaxSnippet = "MathJaxSnippet.xhtml";

        /// <summary>
        /// Names the cache folder for both downloads and is the only folder DeleteOldCacheVersions
        /// keeps. Changing it triggers a fresh download and removes the previously pinned folders.
        /// </summary>
        private const string PinnedChromeVersion = "142.0.7391.0";
        private const string ChromeDriverDownloadUrl = "https://files.example/chrome/chromedriver-win64.zip";
        private const string ChromeDownloadUrl = "https://files.example/chrome/chrome-win64.zip";

        private static readonly string SeleniumCacheRoot = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
            ".cache", "selenium");

        /// <summary>
        /// Resolves to &lt;profile&gt;\.cache\selenium\chromedriver\win64\&lt;pinned
        /// version&gt;\chromedriver.exe, and ChromeBinaryPath follows the same layout under chrome.
        /// </summary>
        private static readonly string ChromeDriverPath = Path.Combine(
            SeleniumCacheRoot, "chromedriver", "win64", PinnedChromeVersion, "chromedriver.exe");

        private static readonly string ChromeBinaryPath = Path.Combine(
            SeleniumCacheRoot, "chrome", "win64", PinnedChromeVersion, "chrome.exe");

        // https://www.unicode.org/charts/PDF/U1D400.pdf
        // https://www.unicode.org/charts/PDF/U1D6A8.pdf
        private static readonly Dictionary<int, int> MathItalicToGreek = new Dictionary<int, int>
        {
            { 120546, 913 }, { 120547, 914 }, { 120548, 915 }, { 120549, 916 }, { 120550, 917 },
            { 120551, 918 }, { 120552, 919 }, { 120553, 920 }, { 120554, 921 }, { 120555, 922 },
            { 120556, 923 }, { 120557, 924 }, { 120558, 925 }, { 120559, 926 }, { 120560, 927 },
            { 120561, 928 }, { 120562, 929 }, { 120563, 1012 }, { 120564, 931 }, { 120565, 932 },
            { 120566, 933 }, { 120567, 934 }, { 120568, 935 }, { 120569, 936 }, { 120570, 937 },
            { 120571, 8711 }, { 120572, 945 }, { 120573, 946 }, { 120574, 947 }, { 120575, 948 },
            { 120576, 949 }, { 120577, 950 }, { 120578, 951 }, { 120579, 952 }, { 120580, 953 },
            { 120581, 954 }, { 120582, 955 }, { 120583, 956 }, { 120584, 957 }, { 120585, 958 },
            { 120586, 959 }, { 120587, 960 }, { 120588, 961 }, { 120589, 962 }, { 120590, 963 },
            { 120591, 964 }, { 120592, 965 }, { 120593, 966 }, { 120594, 967 }, { 120595, 968 },
            { 120596, 969 },
            { 120597, 8706 },
        };

        public MathProviderService()
        {
            // Set before any driver is created, so Selenium's own driver resolution runs offline
            // and relies on the explicit paths filled by the download step.
            System.Environment.SetEnvironmentVariable("SE_OFFLINE", "true");

            // Download must finish before SetupChromeDriver, which needs both executables on disk.
            // Cache cleanup runs last so it never touches the pinned folder while it is being
            // filled.
            _started = Task.Run(async () =>
            {
                await EnsurePinnedChromeAndDriverInstalled();
                SetupChromeDriver();
            }).ContinueWith(_ => ClearSeleniumCache());
        }

        public void CloseAndDisposeChromeDriver()
        {
            // Waiting first keeps Quit from running before startup assigns the driver, which would
            // otherwise leave a browser created afterwards still running.
            Task.WaitAny(_started);
            _chromeDriver?.Quit();
        }

        public string GetBrailleFromMathML(string mathML)
        {
            try
            {
                return GetBrailleFromMathMLInternal(mathML);
            }
            catch (OpenQA.Selenium.WebDriverException wde)
            {
                NLogger.Warn($"GetBrailleFromMathML WebDriverException {wde.Message}");
                // Recreating the driver quits the old browser first. The retry happens only once,
                // so a second WebDriverException propagates to the caller.
                SetupChromeDriver();
                return GetBrailleFromMathMLInternal(mathML);
            }
        }

        private string GetBrailleFromMathMLInternal(string mathML)
        {
            Task.WaitAny(_started);
            // Null here means startup or a previous recreation failed, and callers get an empty
            // string rather than an exception.
            if (_chromeDriver == null)
            {
                NLogger.Warn("Chrome driver is null");
                return string.Empty;
            }

            var resourcePath = GetResourcePath(Path.Combine(Mathml2Braille, MathMl2BrailleSnippet));
            // The Braille page is always loaded fresh. Because this leaves the browser off the
            // MathJax page, the next SetupMathJax call has to navigate back.
            _chromeDriver.Navigate().GoToUrl(new Uri(resourcePath));

            mathML = FormatMathML(mathML);

            // The lower-cased registry value becomes codeBrailleMath for the page's converter,
            // together with a fixed cell limit of 14.
            var setMathCode = GetMathCodeFromRegistry().ToLower();
            _chromeDriver.ExecuteScript(@"
                var mml = document.getElementById('MathMLPlaceHolder');
                mml.innerHTML = arguments[0];
                var options1 = { codeBrailleMath: arguments[1], maxCaracCell: 14 };
                new Mathml2braille(options1);", mathML, setMathCode);
            var result = _chromeDriver.ExecuteScript("return getExpressionInBraille();");
            // A null or non-string script result is reported as an empty string.
            return result as string ?? string.Empty;
        }

        public string GetSpeechForMathML(string mathML)
        {
            // Formatting happens once, outside the try, so the retry reuses the already formatted
            // text.
            var formattedMathML = FormatMathML(mathML);
            try
            {
                return GetSpeechForMathMLInternal(formattedMathML);
            }
            catch (OpenQA.Selenium.WebDriverException wde)
            {
                NLogger.Warn($"GetSpeechForMathML WebDriverException {wde.Message}");
                SetupChromeDriver();
                return GetSpeechForMathMLInternal(formattedMathML);
            }
        }

        private string GetSpeechForMathMLInternal(string newMml)
        {
            var success = SetupMathJax(newMml);
            if (!success || _chromeDriver == null)
            {
                return string.Empty;
            }

            var result = _chromeDriver.ExecuteScript(@"
                MathJax.typeset();
                return getTTSText();");
            return result as string ?? string.Empty;
        }

        public string GetMathMLFromLatex(string latex)
        {
            try
            {
                return GetMathMLFromLatexInternal(latex);
            }
            catch (OpenQA.Selenium.WebDriverException wde)
            {
                NLogger.Warn($"GetMathMLFromLatex WebDriverException {wde.Message}");
                SetupChromeDriver();
                return GetMathMLFromLatexInternal(latex);
            }
        }

        private string GetMathMLFromLatexInternal(string latex)
        {
            // Wraps the input in MathJax inline delimiters and escapes '<' because the text is
            // inserted through innerHTML. For example, a<b becomes \(a&lt;b\).
            latex = $"\\({latex.Replace("<", "&lt;")}\\)";
            var success = SetupMathJax(latex);
            if (!success || _chromeDriver == null)
            {
                return string.Empty;
            }

            var result = _chromeDriver.ExecuteScript(@"
                MathJax.typeset();
                return getConvertedTex();");
            return result as string ?? string.Empty;
        }

        public string GetSpeechFromLatex(string latex)
        {
            try
            {
                return GetSpeechFromLatexInternal(latex);
            }
            catch (OpenQA.Selenium.WebDriverException wde)
            {
                NLogger.Warn($"GetSpeechFromLatex WebDriverException {wde.Message}");
                SetupChromeDriver();
                return GetSpeechFromLatexInternal(latex);
            }
        }

        private string GetSpeechFromLatexInternal(string latex)
        {
            latex = $"\\({latex.Replace("<", "&lt;")}\\)";
            var success = SetupMathJax(latex);
            if (!success || _chromeDriver == null)
            {
                return string.Empty;
            }

            var result = _chromeDriver.ExecuteScript(@"
                MathJax.typeset();
                return getTTSText();");
            return result as string ?? string.Empty;
        }

        private bool SetupMathJax(string htmlContent)
        {
            Task.WaitAny(_started);
            if (_chromeDriver == null)
            {
                NLogger.Warn("Chrome driver is null");
                return false;
            }
            try
            {
                // Keeps the MathJax page loaded across consecutive calls. It only navigates when
                // the browser is on the Braille page or has not loaded the snippet yet.
                if (!_chromeDriver.Url.EndsWith(MathJaxSnippet))
                {
                    var mathjaxpath = GetResourcePath(Path.Combine(MathJax, MathJaxSnippet));
                    _chromeDriver.Navigate().GoToUrl(new Uri(mathjaxpath));
                }

                // Each call overwrites the input element, so no content from an earlier conversion
                // remains before MathJax.typeset runs.
                _chromeDriver.ExecuteScript(@"
                    var mml = document.getElementById('MathJaxInput');
                    mml.innerHTML = arguments[0];", htmlContent);

                return true;
            }
            // A plain WebDriverException means the browser or its driver is gone; it reaches the
            // callers' retry. Its subtypes come from the content and still give false.
            catch (Exception ex) when (ex.GetType() != typeof(OpenQA.Selenium.WebDriverException))
            {
                NLogger.Error("Failed to setup MathJax snippet", ex);
                return false;
            }
        }

        private void SetupChromeDriver()
        {
            var chromeDriverService = ChromeDriverService.CreateDefaultService(ChromeDriverPath);
            chromeDriverService.HideCommandPromptWindow = true;

            var uiLanguageISOCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            var options = new ChromeOptions();
            // The pinned binary is used instead of any installed Chrome, so browser and driver
            // versions match.
            options.BinaryLocation = ChromeBinaryPath;
            options.AddArgument("headless");
            // Lets pages opened from file URIs read other local files, since every snippet is
            // loaded from disk.
            options.AddArgument("allow-file-access-from-files");
            options.AddArgument("lang=" + uiLanguageISOCode);

            // Quits any existing browser before replacing it, so a recreation after an error does
            // not leave the old process running.
            _chromeDriver?.Quit();
            _chromeDriver = new ChromeDriver(chromeDriverService, options);
        }

        private async Task EnsurePinnedChromeAndDriverInstalled()
        {
            // Only the executable's presence is checked. A folder that already holds the
            // executable counts as installed, and nothing is downloaded for it.
            if (!File.Exists(ChromeDriverPath))
            {
                NLogger.Info($"Downloading ChromeDriver {PinnedChromeVersion}...");
                await DownloadAndExtractZip(ChromeDriverDownloadUrl, Path.GetDirectoryName(ChromeDriverPath), "chromedriver-win64");
            }
            if (!File.Exists(ChromeBinaryPath))
            {
                NLogger.Info($"Downloading Chrome {PinnedChromeVersion}...");
                await DownloadAndExtractZip(ChromeDownloadUrl, Path.GetDirectoryName(ChromeBinaryPath), "chrome-win64");
            }
        }

        private async Task DownloadAndExtractZip(string url, string targetDirectory, string innerZipFolder)
        {
            // Random temp names keep concurrent or leftover downloads from colliding. The finally
            // block removes both the zip and the extraction folder on success or failure.
            var tempZip = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            var tempExtractDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                using (var client = new HttpClient())
                {
                    var bytes = await client.GetByteArrayAsync(url);
                    File.WriteAllBytes(tempZip, bytes);
                }

                // Extract to temp, then copy just the inner folder's contents to target
                ZipFile.ExtractToDirectory(tempZip, tempExtractDir);

                var innerDirectory = Path.Combine(tempExtractDir, innerZipFolder);
                Directory.CreateDirectory(targetDirectory);

                foreach (var file in Directory.EnumerateFiles(innerDirectory, "*", SearchOption.AllDirectories))
                {
                    // Strips the inner folder prefix. For innerDirectory C:\T\x\chrome-win64 and
                    // file C:\T\x\chrome-win64\locales\a.pak, the result is locales\a.pak, copied
                    // under targetDirectory.
                    var relativePath = file.Substring(innerDirectory.Length).TrimStart(Path.DirectorySeparatorChar);
                    var destPath = Path.Combine(targetDirectory, relativePath);
                    var destDir = Path.GetDirectoryName(destPath);
                    if (destDir != null) Directory.CreateDirectory(destDir);
                    File.Copy(file, destPath, overwrite: true);
                }
            }
            catch (Exception ex)
            {
                NLogger.Error($"Failed to download and extract {url}", ex);
                // Rethrowing faults the startup task before SetupChromeDriver runs, so the driver
                // stays null.
                throw;
            }
            finally
            {
                if (File.Exists(tempZip)) File.Delete(tempZip);
                if (Directory.Exists(tempExtractDir)) Directory.Delete(tempExtractDir, true);
            }
        }

        private static void ClearSeleniumCache()
        {
            DeleteOldCacheVersions(Path.Combine(SeleniumCacheRoot, "chromedriver", "win64"));
            DeleteOldCacheVersions(Path.Combine(SeleniumCacheRoot, "chrome", "win64"));
        }

        private static void DeleteOldCacheVersions(string cachePath)
        {
            var directoryInfo = new DirectoryInfo(cachePath);
            if (!directoryInfo.Exists) return;

            // Removes every sibling version folder except the pinned one. A folder that cannot be
            // deleted is logged and skipped, so the others are still tried.
            foreach (var dir in directoryInfo.GetDirectories().Where(x => x.Name != PinnedChromeVersion))
            {
                try
                {
                    dir.Delete(true);
                }
                catch (Exception ex)
                {
                    NLogger.Error($"Failed to delete Selenium cache directory: {dir.FullName}", ex);
                }
            }
        }

        private static string GetResourcePath(string relativePath)
        {
            // Looks beside the executing assembly first. If the file is not there, it falls back
            // to the application base directory and returns that path even when it does not exist
            // either.
            var exeDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var path = Path.Combine(exeDir, "Resources", relativePath);
            if (!File.Exists(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", relativePath);
            }
            return path;
        }

        private static string ReplaceMathItalicGreek(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            // Only hexadecimal character references are examined; decimal references and literal
            // characters pass through unchanged.
            var pattern = "&#x([0-9A-Fa-f]+);";

            return Regex.Replace(input, pattern, match =>
            {
                var hexCode = match.Groups[1].Value;
                try
                {
                    // The catch covers hex strings too long for an Int32, which are left as
                    // written.
                    var intValue = Convert.ToInt32(hexCode, 16);
                    if (MathItalicToGreek.TryGetValue(intValue, out var replacement))
                    {
                        // The replacement is written back as uppercase hex, so a mapped value of
                        // 913 becomes &#x391;.
                        return $"&#x{replacement:X};";
                    }
                    return match.Value;
                }
                catch
                {
                    return match.Value;
                }
            });
        }

        private static string FormatMathML(string mathML)
        {
            // Remapping runs first. Then the exact block-display root with the mml prefix becomes
            // a default-namespace math element, and finally every remaining mml: prefix is
            // stripped from opening and closing tags.
            return ReplaceMathItalicGreek(mathML)
                .Replace("<mml:math xmlns:mml=\"http://www.w3.org/1998/Math/MathML\" display=\"block\">",
                    "<math xmlns=\"http://www.w3.org/1998/Math/MathML\" display=\"block\">").Replace("<mml:", "<").Replace("</mml:", "</");
        }

        private static string GetMathCodeFromRegistry()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(MathCodeRegistryKey))
            {
                if (key == null)
                {
                    return MathCodeConstants.NemethMathCode;
                }

                // A stored value of any registry type is turned into text with ToString, and a
                // missing value falls back to Nemeth.
                var mathCode = key.GetValue(MathCodeValueName)?.ToString();
                return mathCode ?? MathCodeConstants.NemethMathCode;
            }
        }
    }
}
