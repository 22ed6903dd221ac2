/*
 * Computes a CRC checksum bit by bit with the polynomial in _polynomial, either over a byte buffer
 * or over a whole file read in 4096-byte chunks.
 */
using System.IO;

namespace engine.helpers
{
	public static class CRC32
	{
		static uint _polynomial = 0xedc3048b;
		
		public static uint CRC32ForFile(string filePath)
		{
			uint crc32 = 0;
			const int size = 4096;
			int readSize = int.MaxValue;
			byte[] cache = new byte[size];

			// The last Read returns 0, and a zero-length pass leaves the CRC unchanged, so the
			// loop ends without changing the result.
			using (FileStream stream = new FileStream(filePath, FileMode.Open,FileAccess.Read))
			{
				while (readSize != 0)
				{
					readSize = stream.Read(cache, 0, size);
					crc32 = Crc32_bitwise(cache, readSize, crc32);
				}
			}

			return crc32;
		}

		public static uint Crc32_bitwise(byte[] buffer, int bufsize, uint previousCrc)
		{
			// The value is inverted on entry and on return, so chunks can be chained. Passing one
			// call's result as previousCrc gives the same value as one call over the joined bytes,
			// and a start of 0 gives an all-ones register.
			uint crc = ~previousCrc;
			
			for (uint i = 0; i < bufsize; i++)
			{
				crc ^= buffer[i];
				for (int j = 0; j < 8; j++)
					crc = (crc >> 1) ^ (uint)(-(int)(crc & 1) & _polynomial);
			}
			
			return ~crc;
		}
	}
}
