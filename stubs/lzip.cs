// Replacement for the lzip native plugin's gzip call: inflates gzip data for real with
// System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

public class lzip
{
	// Inflates inBuffer into outBuffer; returns the bytes written, or -1 when the data is not gzip.
	public static int unGzip(byte[] inBuffer, byte[] outBuffer, bool hasHeader = true, bool hasFooter = true)
	{
		try
		{
			using (var gzip = new GZipStream(new MemoryStream(inBuffer), CompressionMode.Decompress))
			{
				int total = 0, read;
				while (total < outBuffer.Length && (read = gzip.Read(outBuffer, total, outBuffer.Length - total)) > 0) total += read;
				return total;
			}
		}
		catch (InvalidDataException) { return -1; }
	}
}
