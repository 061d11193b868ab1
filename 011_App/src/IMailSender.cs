/*
 * Sends a mail from a Microsoft Graph body, recipients and attachments, reporting the outcome as a
 * bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Graph.Models;

public interface IMailSender
{
    Task<bool> SendMailAsync(string subject, ItemBody body, List<Recipient> recipients, List<Attachment> attachments);
}
