/*
 * Uploads a file or a stream to a block blob. Content under 256 KiB goes up in one call. Larger
 * content is cut into 256 KiB blocks, and each block is staged under a numbered id. The whole list
 * of ids is then committed, so the blob only shows the new content after every block has been
 * staged. Progress, if a handler was given, is reported after the single upload or after each
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Azure;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;

namespace ZenlaNia.Azure.Storage
{
    public class AzureBlockBlobUploader
    {
        /// <summary>
        /// This is 262144 bytes. It is the cut-off for a single upload and also the size of every
        /// block except the last.
        /// </summary>
        private const int BlockSize = 256 * 1024;
        /// <summary>
        /// The progress handler is optional; with null, no progress is reported.
        /// </summary>
        public AzureBlockBlobUploader(BlockBlobClient blob, System.Progress<int> progress = null)
        {
            _blob = blob;
            _progressHandler = progress;
        }


        public async Task ExecuteAsync(String fileName, CancellationToken cancellationToken)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            if (!fileInfo.Exists)
            {
                throw new FileNotFoundException(fileInfo.FullName);
            }
            var bytesToUpload = fileInfo.Length;
            // The check is strict, so content of exactly 262144 bytes takes the block path as one
            // block.
            if (bytesToUpload < BlockSize)
            {
                using var stream = File.OpenRead(fileInfo.FullName);
                await _blob.UploadAsync(stream, cancellationToken: cancellationToken);
                _progressHandler?.ReportSafe(100);
                return;
            }
            List<string> blockIds = new List<string>();
            var index = 1;
            long startPosition = 0;
            long bytesUploaded = 0;

            do
            {
                cancellationToken.ThrowIfCancellationRequested();

                // The last block takes whatever is left. For example, 614400 bytes are sent as
                // 262144, 262144 and 90112.
                long bytesToRead = Math.Min(BlockSize, bytesToUpload);
                byte[] blobContents = new byte[bytesToRead];

                // The file is reopened for each block and seeked to the running offset, so no
                // handle stays open between blocks.
                using (FileStream fileStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read))
                {
                    fileStream.Position = startPosition;
                    await ReadFullyAsync(fileStream, blobContents, (int)bytesToRead);
                }

                // Index 1 becomes "000001" before Base64 encoding, so every id has the same
                // length, as block ids within one blob must. The zero padding holds for up to
                // 999999 blocks.
                string blockId = Convert.ToBase64String(Encoding.UTF8.GetBytes(index.ToString("d6")));
                blockIds.Add(blockId);

                // A staged block stays uncommitted and is not part of the blob until
                // CommitBlockListAsync runs. If cancellation or a failure stops the loop, nothing
                // gets committed.
                await _blob.StageBlockAsync(blockId, new MemoryStream(blobContents), cancellationToken: cancellationToken);

                bytesUploaded += bytesToRead;
                bytesToUpload -= bytesToRead;
                startPosition += bytesToRead;
                index++;
                // The handler gets the bytes sent so far and the total length, so the value rises
                // once per block.
                _progressHandler?.ReportSafe(bytesUploaded, fileInfo.Length);

            } while (bytesToUpload > 0);

            // When all the blocks are uploaded, commit them.
            await _blob.CommitBlockListAsync(blockIds, cancellationToken: cancellationToken);

        }

        /// <summary>
        /// The stream must allow reading Length and setting Position, because the block path seeks
        /// to each block's offset.
        /// </summary>
        public async Task ExecuteAsync(Stream stream, CancellationToken cancellationToken)
        {
            _ = stream ?? throw new ArgumentNullException(nameof(stream));
            var bytesToUpload = stream.Length;
            if (bytesToUpload < BlockSize)
            {
                await _blob.UploadAsync(stream, cancellationToken: cancellationToken);
                _progressHandler?.ReportSafe(100);
                return;
            }
            List<string> blockIds = new List<string>();
            var index = 1;
            long startPosition = 0;
            long bytesUploaded = 0;

            do
            {
                cancellationToken.ThrowIfCancellationRequested();

                long bytesToRead = Math.Min(BlockSize, bytesToUpload);
                byte[] blobContents = new byte[bytesToRead];

               
                // Position is set again for each block, so every read starts at that block's
                // offset no matter where the last read stopped.
                stream.Position = startPosition;
                await ReadFullyAsync(stream, blobContents, (int)bytesToRead);
              

                string blockId = Convert.ToBase64String(Encoding.UTF8.GetBytes(index.ToString("d6")));
                blockIds.Add(blockId);

                await _blob.StageBlockAsync(blockId, new MemoryStream(blobContents), cancellationToken: cancellationToken);

                bytesUploaded += bytesToRead;
                bytesToUpload -= bytesToRead;
                startPosition += bytesToRead;
                index++;
                _progressHandler?.ReportSafe(bytesUploaded, stream.Length);

            } while (bytesToUpload > 0);

            // When all the blocks are uploaded, commit them.
            await _blob.CommitBlockListAsync(blockIds, cancellationToken: cancellationToken);

        }

        /// <summary>
        /// ReadAsync may return fewer bytes than asked for, so reading repeats until count bytes
        /// are filled. A return of 0 means the source ended early and raises EndOfStreamException,
        /// so a short block is never staged.
        /// </summary>
        private static async Task ReadFullyAsync(Stream source, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = await source.ReadAsync(buffer, read, count - read);
                if (n == 0) throw new EndOfStreamException();
                read += n;
            }
        }

        private System.Progress<int> _progressHandler;
        private BlockBlobClient _blob;
    }
}
