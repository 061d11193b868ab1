using System;
using System.Threading.Tasks;

/// <summary>
/// ProviderTokenService.cs - 提供者令牌服务
/// Provider Token Service - 在本地数据库中保存和移除提供者的认证令牌
/// </summary>
internal sealed class ProviderTokenService : IMessageSender
{
    /// <summary>
    /// 保存认证令牌
    /// Save authentication tokens
    /// </summary>
    /// <param name="database">应用程序数据库/Application database</param>
    /// <param name="providerId">提供者ID/Provider ID</param>
    /// <param name="response">要保存的令牌对象/Token object to save</param>
    /// <remarks>
    /// 已存在则更新，否则新增一条记录
    /// Update the existing record, otherwise add a new one
    /// </remarks>
    /// <returns>Task对象，表示异步操作/Task object representing the asynchronous operation</returns>
    internal static async Task SaveTokenAsync(LibraryDbContext database, string providerId, AuthenticationTokens response)
    {
        // Find looks up by primary key and returns an already tracked entity without querying the
        // database.
        var providerToken = database.ProviderTokens.Find(providerId);
        if (providerToken is not null)
        {
            // Null token parts are stored as empty strings rather than null.
            providerToken.AuthToken = response.GetAuthToken() ?? string.Empty;
            providerToken.IdToken = response.GetIdToken() ?? string.Empty;
            providerToken.RefreshToken = response.GetRefreshToken() ?? string.Empty;
            // A missing expiry is stored as the time of saving, with the local UTC offset.
            providerToken.ExpirationDateUtc = response.GetExpirationDateUtc() ?? DateTimeOffset.Now;
            providerToken.RawResponse = response.GetRawResponse();
        }
        else
        {
            // A new DataVersion is assigned only on insert, and an update keeps the stored one.
            database.ProviderTokens.Add(new ProviderCredential
            {
                ProviderId = providerId,
                AuthToken = response.GetAuthToken() ?? string.Empty,
                IdToken = response.GetIdToken() ?? string.Empty,
                RefreshToken = response.GetRefreshToken() ?? string.Empty,
                ExpirationDateUtc = response.GetExpirationDateUtc() ?? DateTimeOffset.Now,
                RawResponse = response.GetRawResponse(),
                DataVersion = Guid.NewGuid()
            });
        }
        // One save commits either the update or the insert.
        await database.SaveChangesAsync();
    }//method end

    /// <summary>
    /// 移除认证令牌
    /// Remove authentication tokens
    /// </summary>
    /// <param name="database">应用程序数据库/Application database</param>
    /// <param name="providerId">要移除的提供者ID/Provider ID to remove</param>
    /// <returns>Task对象，表示异步操作/Task object representing the asynchronous operation</returns>
    internal static async Task RemoveTokenAsync(LibraryDbContext database, string providerId)
    {
        // An unknown provider is a no-op, and nothing is saved.
        var item = database.ProviderTokens.Find(providerId);
        if (item != null)
        {
            database.ProviderTokens.Remove(item);
            await database.SaveChangesAsync();
        }
    }//method end

    /// <summary>
    /// Saves the tokens a sign-in brought back for the provider.
    /// </summary>
    public void SendMessage(string providerId, AuthenticationTokens tokens)
    {
        Task.Run(() => LibraryDbContext.ExecuteAsync(database => SaveTokenAsync(database, providerId, tokens))).Wait();
    }
}//class end
