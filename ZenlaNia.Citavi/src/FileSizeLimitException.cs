/*
 * Exception for a file over a size limit; it stores the file name and the byte length converted to
 * megabytes, while the limit appears only in the message.
 */
using System;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi;

public class FileSizeLimitException : Exception
{
    #region Properties

    public string FileName { get; set; }

    public double FileSizeInMb { get; set; }
    #endregion Properties

    public FileSizeLimitException(string fileName, double maxSizeInMb, long length) : base($"File: {fileName} reached the maximum file size of {maxSizeInMb}MB. Filesize: {length.BytesToMegabytes()}MB")
	{
        FileName = fileName;
        FileSizeInMb = length.BytesToMegabytes();
	}
}
