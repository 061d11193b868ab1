namespace UpdateLib.Helpers
{
    public static class FileDownloadHelper
    {
        private static readonly HttpClient Client = new();

        /// <summary>
        /// Downloads url to path, creating its folder, and reports the percentage received when the
        /// server gives the length. A failed or cancelled download leaves no file behind.
        /// </summary>
        public static async Task DownloadFileAsync(string url, string path, Action<double> progress = null, CancellationToken cancellationToken = default)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);
            try
            {
                using HttpResponseMessage response = await Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
                response.EnsureSuccessStatusCode();
                long? length = response.Content.Headers.ContentLength;
                await using Stream source = await response.Content.ReadAsStreamAsync(cancellationToken);
                await using FileStream target = File.Create(path);
                byte[] buffer = new byte[81920];
                long received = 0;
                int read;
                progress?.Invoke(0);
                while ((read = await source.ReadAsync(buffer, cancellationToken)) > 0)
                {
                    await target.WriteAsync(buffer.AsMemory(0, read), cancellationToken);
                    received += read;
                    if (length > 0)
                    {
                        progress?.Invoke(100.0 * received / length.Value);
                    }
                }
                if (!(length > 0))
                {
                    progress?.Invoke(100);
                }
            }
            catch
            {
                File.Delete(path);
                throw;
            }
        }
    }
}
