using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using BrailleReaderLib.Utils;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

#pragma warning disable IDE0130

namespace BrailleReaderLib.Services
{
    /// <summary>
    /// This service is in charge of managing the open documents.
    /// </summary>
    public class BrailleDocumentService : IBrailleDocumentService
    {
        private readonly IBrailleDocumentRepository _documentRepository;
        public const int QuantityLastOpened = 10;
        public BrailleDocumentService(IBrailleDocumentRepository documentRepository)
        {
            _documentRepository = documentRepository;
        }
        /// <summary>
        /// Open a document and update it in the database.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>Return the document instance. Null if the file does not exist</returns>
        public async Task<BrailleDocument?> OpenDocument(string filePath)
        {
            // A null or empty path and a missing file both return null instead of throwing, so
            // callers must check the result.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return null;
            }
            var brailleContent = File.ReadAllText(filePath);
            if (BrailleUtils.IsBrfDocument(filePath))
            {
                brailleContent = BrailleUtils.AsciiBrailleToUnicodeBraille(brailleContent);
            }
            // The checksum is taken from the text after BRF conversion, the same form
            // GetDocumentChecksumByPath hashes, so both agree for an unchanged file.
            var checkSum = GetDocumentChecksumByContent(brailleContent);
            // A known path gets its existing record updated with the new open time and checksum;
            // an unknown path gets a new record.
            var document = _documentRepository.GetDocumentByFilePath(filePath);
            if (document != null)
            {
                document.LastOpened = DateTime.Now;
                document.CheckSum = checkSum;
                await _documentRepository.UpdateDocumentAsync(document);
            }
            else
            {
                document = new BrailleDocument(filePath, checkSum, Path.GetFileName(filePath));
                await _documentRepository.AddDocumentAsync(document);
            }
            return document;
        }
        /// <summary>
        /// Call this method everytime you leave a document.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="nativeBrailleContent"></param>
        /// <returns></returns>
        public async Task<bool> CloseDocumentAsync(BrailleDocument document, string nativeBrailleContent)
        {
            // Only the cursor position is saved here, and the result is always true.
            await _documentRepository.UpdateDocumentCursorPositionAsync(document);
            return true;
        }
        /// <summary>
        /// Get the checksum of a document.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public string GetDocumentChecksumByPath(string filePath)
        {
            // Unlike OpenDocument, a missing file is not checked here, so File.ReadAllText throws.
            var brailleContent = File.ReadAllText(filePath);
            if (BrailleUtils.IsBrfDocument(filePath))
            {
                brailleContent = BrailleUtils.AsciiBrailleToUnicodeBraille(brailleContent);
            }
            return CalculateChecksum(brailleContent);
        }
        /// <summary>
        /// Get the checksum based on the content instead of the path.
        /// </summary>
        /// <param name="brailleContent"></param>
        /// <returns></returns>
        public static string GetDocumentChecksumByContent(string brailleContent)
        {
            return CalculateChecksum(brailleContent);
        }
        /// <summary>
        /// Calculate the checksum of a string.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private static string CalculateChecksum(string content)
        {
            // MD5 of the UTF-8 bytes as lowercase hex without dashes, always 32 characters: bytes
            // AB 01 print as "AB-01" and become "ab01".
            return BitConverter.ToString(MD5.HashData(Encoding.UTF8.GetBytes(content))).Replace("-", string.Empty).ToLowerInvariant();
        }
    }
}
