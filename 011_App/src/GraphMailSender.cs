/*
 * Sends an email through Microsoft Graph as the mailbox named by
 * SecretsManager.ProductLoggerEmail, using an app client-secret credential built once in the
 * constructor. SendMailAsync puts the subject, body, recipients and attachments into one send-mail
 * request, keeps a copy in Sent Items and returns whether the send succeeded.
 */
using Azure.Identity;
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Graph.Users.Item.SendMail;
using Azure.Core;
using Zaltaria.NLogger;
using System.Collections.Generic;
using System.Threading.Tasks;
using UpdateLib.Helpers.SecretsHelpers;

/// <summary>
/// This class handles the email sender
/// </summary>
internal sealed class GraphMailSender : IMailSender
{
    private readonly GraphServiceClient _graphClient;

    /// <summary>
    /// Constructor
    /// </summary>
    public GraphMailSender()
    {
        // The credential fetches a token only when a request is made, so wrong tenant, client or
        // secret values show up later as AuthenticationFailedException in SendMailAsync.
        TokenCredential credential = new ClientSecretCredential(SecretsManager.AppTenantId, SecretsManager.AppClientId, SecretsManager.AppClientSecret);
        _graphClient = new GraphServiceClient(credential);
    }

    /// <summary>
    /// Send Email
    /// </summary>
    /// <param name="subject"></param>
    /// <param name="body"></param>
    /// <param name="toRecipients"></param>
    /// <param name="attachments"></param>
    /// <returns></returns>
    public async Task<bool> SendMailAsync(string subject, ItemBody body, List<Recipient> toRecipients, List<Attachment> attachments)
    {
        SendMailPostRequestBody requestBody = new()
        {
            Message = new Message
            {
                Subject = subject,
                Body = body,
                ToRecipients = toRecipients,
                Attachments = attachments
            },
            SaveToSentItems = true
        };

        try
        {
            // Send mail
            await _graphClient.Users[SecretsManager.ProductLoggerEmail].SendMail.PostAsync(requestBody);

            NLogger.Info($"Sent email to logger successfully", nameof(SendMailAsync));
            return true;
        }
        catch(Azure.Identity.AuthenticationFailedException ex)
        {
            NLogger.Error(nameof(GraphMailSender), ex, nameof(SendMailAsync));
        }
        catch (Microsoft.Graph.Models.ODataErrors.ODataError ex)
        {
            NLogger.Error(nameof(GraphMailSender), ex, nameof(SendMailAsync));
        }
        // Only authentication failures and Graph OData errors are logged and turned into false
        // here; any other exception reaches the caller.
        return false;
    }
}
